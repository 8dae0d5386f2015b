/*
 * Freezing projectile: the first enemy it touches takes 1 damage, turns cyan and is frozen, and
 * Unfreeze restores it 4 seconds later. It also vanishes on walls or after 3 seconds.
 */
using UnityEngine;

public class scr_nskill : MonoBehaviour
{
    // Start is called before the first frame update
    private GameObject player;

    private SpriteRenderer sr;

    private scr_enemy scr_target;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        Destroy(gameObject, 3);
    }

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.gameObject.CompareTag("Enemy")) 
        {
            sr = other.GetComponent<SpriteRenderer>();
            scr_target = other.GetComponent<scr_enemy>();
            // No StopColourRender is scheduled here, so the cyan stays until Unfreeze resets it to
            // white.
            sr.color = Color.cyan;
            scr_target.hp -= 1;
            scr_target.freeze = true;
            scr_target.Invoke("Unfreeze", 4f);
            FindObjectOfType<AudioManager>().Play("freeze");
            Destroy(gameObject);
        }

        if (other.gameObject.CompareTag("Wall")) 
        {
            Destroy(gameObject);
        }
    }
}
