/*
 * A projectile that removes itself after three seconds, or sooner on touching an enemy or a wall.
 * An enemy it touches flashes red, loses 10 hp and is knocked back.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class scr_sskill : MonoBehaviour
{
    public GameObject prefab;
    private GameObject player;
    private SpriteRenderer sr;
    private scr_enemy scr_target;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        // Lifetime cap; touching an enemy or a wall destroys it sooner.
        Destroy(gameObject, 3f);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Enemy"))
        {
            sr = other.GetComponent<SpriteRenderer>();
            scr_target = other.GetComponent<scr_enemy>();
            sr.color = Color.red;
            // The colour reset is scheduled on the enemy, so it still runs after this projectile
            // is destroyed below.
            scr_target.Invoke("StopColourRender", 0.1f);
            scr_target.hp -= 10;
            scr_target.KnockBack(gameObject, 25f);
            Destroy(gameObject);
        }
        if (other.gameObject.CompareTag("Wall"))
        {
            Destroy(gameObject);
        }
        
    }
    private void OnDestroy()
    {
        // Each projectile leaves one type 1 effect, unless its scene is closing.
        if (!gameObject.scene.isLoaded)
        {
            return;
        }
        GameObject effect = Instantiate(prefab, transform.position, Quaternion.identity);
        effect.GetComponent<scr_effector>().type = 1;
    }
}
