/*
 * The gun held by a chlorine enemy. Once linked, it follows the xUser and yUser position the enemy
 * writes each frame, mirrors the enemy's facing, and aims at the player while not shooting.
 * shotStart puts the Animator into its shooting state, shotBullet fires one spread shot, and
 * shotEnd returns both the gun and the enemy to idle.
 */
using UnityEngine;

public class scr_e_chlorine2 : MonoBehaviour
{
    private GameObject player;
    private GameObject user;
    private Animator anim;
    public Rigidbody2D preBullet;
    public float bulletSpeed;
    public float xUser;
    public float yUser;
    private bool held;
    private scr_e_chlorine scr_user;
    private int state;
    private Vector3 diff;
    private void Start()
    {
        player = GameObject.FindWithTag("Player");
        anim = GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Attaches to the first chlorine enemy it meets and never changes after that.
        if (other.gameObject.CompareTag("Enemy") && !held && other.GetComponent<scr_e_chlorine>())
        {
            user = other.gameObject;
            scr_user = user.GetComponent<scr_e_chlorine>();
            held = true;
        }
    }

    void Update()
    {
        if (held)
        {
            Vector3 gunScale = transform.localScale;
            // Copying the enemy's x scale into y flips the gun vertically when the enemy faces the
            // other way.
            gunScale.y = user.transform.localScale.x;
            transform.localScale = gunScale;
            transform.position = new Vector3(xUser, yUser, 1);
        }
        if(state < 1 && player != null)
        {
            diff = player.transform.position - transform.position;
            diff.Normalize();
            // The negated direction points the gun's local +x away from the player, which is why
            // shotBullet adds 180 degrees to fire toward the player.
            rot_z = Mathf.Atan2(diff.y * -1, diff.x * -1) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
        }
    }

    float rot_z;

    public void shotStart()
    {
        state = 1;
        anim.SetInteger("state", 1);
    }

    public void shotBullet()
    {
        // Bullets spawn 6.5 units out along the firing direction, not at the gun's pivot.
        float distance = 6.5f;
        float angle = ( rot_z + 180 )* Mathf.Deg2Rad;
        float x = Mathf.Cos(angle) * distance;
        float y = Mathf.Sin(angle) * distance;
        Vector3 BullPos = new Vector3(x, y, 0) + transform.position;
        var bullet = Instantiate(preBullet, BullPos, transform.rotation);
        // The spread is rot_z ± 10 degrees, plus 180. For example, rot_z 0 gives a direction
        // between 170 and 190 degrees.
        float angle2 = rot_z - 10 + Random.Range(0f, 20f) + 180;
        Vector2 force = new Vector2(Mathf.Cos(angle2 * Mathf.Deg2Rad), Mathf.Sin(angle2 * Mathf.Deg2Rad));
        bullet.AddForce(force * bulletSpeed);
		FindObjectOfType<AudioManager>().Play("shot2");
    }

    public void shotEnd()
    {
        state = 0;
        anim.SetInteger("state", 0);
        scr_user.state = 0;
    }
}
