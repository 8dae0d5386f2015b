/*
 * A hydrogen bullet that lives at most three seconds. On contact it takes one hp from an
 * unshielded player, and it is destroyed on hitting the player or a wall.
 */
using UnityEngine;

public class scr_e_hydrogen3 : MonoBehaviour
{
    private GameObject player;
    private SpriteRenderer sr;
    private PlayerMovement scr_player;
    void Start()
    {
        // When the player state is 3 or more, the bullet is destroyed at once and the player
        // references stay unset.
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
        Destroy(gameObject, 3);
    }

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (!scr_player.shield)
            {
                PlayerMovement.hp--;
                sr.color = Color.red;
                scr_player.Invoke("StopColourRender", 0.1f);
            }
            Destroy(gameObject);
        }
        if (other.gameObject.CompareTag("Wall"))
        {
            Destroy(gameObject);
        }
    }
}
