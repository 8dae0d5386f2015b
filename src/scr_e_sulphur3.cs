/*
 * Enemy bullet that hurts the player on contact unless they are shielded. It removes itself on
 * touching the player or a wall, or after 3 seconds, and its removal leaves a type 1 effect.
 */
using UnityEngine;

public class scr_e_sulphur3 : MonoBehaviour
{
    public GameObject prefab;
    // Start is called before the first frame update
    private GameObject player;
    private SpriteRenderer sr;
    private PlayerMovement scr_player;
    private scr_effector scr_effect;
    void Start()
    {
        // When PlayerMovement.state is 3 or more, the bullet removes itself at once and player, sr
        // and scr_player stay unset.
        if (PlayerMovement.state < 3)
        {
            player = GameObject.FindWithTag("Player");
            sr = player.GetComponent<SpriteRenderer>();
            scr_player = player.GetComponent<PlayerMovement>();
        }
        else 
        {
            Destroy(gameObject);
        }
        Destroy(gameObject, 3f);
    }

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.gameObject.CompareTag("Player")) 
        {
            // scr_player and sr are only assigned in Start's first branch.
            if (!scr_player.shield)
            {
                PlayerMovement.hp -= 1;
                sr.color = Color.red;
                scr_player.Invoke("StopColourRender", 0.1f);
                // This bullet is passed as the reference object for the knock-back, with strength
                // 15.
                scr_player.KnockBack(gameObject, 15);
            }
            // The bullet is removed on any player contact, shielded or not.
            Destroy(gameObject);
        }

        if (other.gameObject.CompareTag("Wall")) 
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Every removal, including timeouts and wall hits, leaves a type 1 effect, unless its scene is
    /// closing.
    /// </summary>
    void OnDestroy() 
    {
        if (!gameObject.scene.isLoaded)
        {
            return;
        }
        GameObject effect = Instantiate(prefab, transform.position, Quaternion.identity);
        scr_effect = effect.GetComponent<scr_effector>();
        scr_effect.type = 1;
    }
}
