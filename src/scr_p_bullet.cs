/*
 * Player bullet that takes 1 hp from the first enemy it touches and flashes it red for 0.1
 * seconds. It vanishes on that hit, on a wall, or 3 seconds after it starts.
 */
using UnityEngine;

public class scr_p_bullet : MonoBehaviour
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
            sr.color = Color.red;
            // StopColourRender restores white, or cyan if the enemy is frozen.
            scr_target.Invoke("StopColourRender", 0.1f);
            scr_target.hp -= 1;
            Destroy(gameObject);
        }

        if (other.gameObject.CompareTag("Wall")) 
        {
            Destroy(gameObject);
        }
    }
}
