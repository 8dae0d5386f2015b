/*
 * Spawn point that tells its animator the enemy type and faces the player at start. Spawn, which
 * is public and not called in this file, creates the matching enemy prefab at this position and
 * then removes the spawn point.
 */
using UnityEngine;

public class scr_spawner2 : MonoBehaviour
{
    public int wave, type;
    public GameObject[] prefabs;
    private Animator anim;
    private GameObject player;

    void Start()
    {
        anim = GetComponent<Animator>();
        // The animator gets the same type number that Spawn later maps to a prefab.
        anim.SetInteger("type", type);

        player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            Vector3 scale = transform.localScale;
            Vector3 position = transform.position;
            Vector3 pPosition = player.transform.position;
            // Positive x scale when the player is to the left, negative when the player is to the
            // right or at the same x.
            scale.x = position.x > pPosition.x ? Mathf.Abs(scale.x) : Mathf.Abs(scale.x) * -1;
            transform.localScale = scale;
        }
    }

    public void Spawn()
    {
        // Types map to prefab indices in order: 3, 5, 7, 11, 13, 17, 19, 23, 29 and 31 go to
        // indices 0 to 9, so prefabs needs ten entries to cover them all. For example, type 11
        // uses prefabs[3].
        switch(type)
        {
            case 3:
            GameObject instance = Instantiate(prefabs[0], transform.position, Quaternion.identity);
            break;

            case 5:
            instance = Instantiate(prefabs[1], transform.position, Quaternion.identity);
            break;

            case 7:
            instance = Instantiate(prefabs[2], transform.position, Quaternion.identity);
            break;

            case 11:
            instance = Instantiate(prefabs[3], transform.position, Quaternion.identity);
            break;

            case 13:
            instance = Instantiate(prefabs[4], transform.position, Quaternion.identity);
            break;

            case 17:
            instance = Instantiate(prefabs[5], transform.position, Quaternion.identity);
            break;

            case 19:
            instance = Instantiate(prefabs[6], transform.position, Quaternion.identity);
            break;

            case 23:
            instance = Instantiate(prefabs[7], transform.position, Quaternion.identity);
            break;

            case 29:
            instance = Instantiate(prefabs[8], transform.position, Quaternion.identity);
            break;

            case 31:
            instance = Instantiate(prefabs[9], transform.position, Quaternion.identity);
            break;

        }
        // Any type not listed creates nothing, but the spawn point is destroyed either way.
        Destroy(gameObject);
    }
}
