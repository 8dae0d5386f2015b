/*
 * A bullet that lasts at most three seconds, is removed on hitting a wall or the player, and costs
 * the player one hp with a short red flash unless the shield is up.
 */
using UnityEngine;

public class scr_e_oxygen3 : MonoBehaviour
{
    GameObject player;
    SpriteRenderer sr;
    PlayerMovement scr_player;

    void Start()
    {
        // At player state 3 or more it removes itself at once.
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
            }
            Destroy(gameObject);
        }
        if(other.gameObject.CompareTag("Wall")) {
            Destroy(gameObject);
        }
    }
}
