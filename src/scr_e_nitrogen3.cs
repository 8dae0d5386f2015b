/*
 * A freezing bullet that lives at most three seconds and vanishes on a wall or on touching the
 * player, where, unless the shield is up, it takes one hp, flashes the player red and sets freeze
 * for five seconds.
 */
using UnityEngine;

public class scr_e_nitrogen3 : MonoBehaviour
{
    GameObject player;
    SpriteRenderer sr;
    PlayerMovement scr_player;

    void Start()
    {
        // At player state 3 or more the bullet removes itself before caching anything.
        if(PlayerMovement.state < 3) {
            player = GameObject.FindWithTag("Player");
            sr = player.GetComponent<SpriteRenderer>();
            scr_player = player.GetComponent<PlayerMovement>();
        }
        else Destroy(gameObject);
        Destroy(gameObject, 3f);
    }
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.CompareTag("Player")) {
            if(!scr_player.shield) {
                PlayerMovement.hp --;

                sr.color = Color.red;
                scr_player.Invoke("StopColourRender", .1f);

                scr_player.freeze = 1;
                scr_player.Invoke("Unfreeze", 5f);
                FindObjectOfType<AudioManager>().Play("freeze");
            }
            Destroy(gameObject);
        }
        if(other.gameObject.CompareTag("Wall")) {
            Destroy(gameObject);
        }
    }
}
