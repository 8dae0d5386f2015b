/*
 * The gun held by a hydrogen enemy. After linking to the first hydrogen enemy its trigger touches,
 * it follows the position that enemy writes, mirrors its facing, and aims at the player while
 * idle. shotStart enters the Animator's shooting state, shotBullet fires along the last aim, and
 * shotEnd returns both the gun and the enemy to idle.
 */
using UnityEngine;

public class scr_e_hydrogen2 : MonoBehaviour
{
    private GameObject player;
    private GameObject user;
    private Animator anim;
    public Rigidbody2D preBullet;
    public float bulletSpeed;
    public float xUser;
    public float yUser;
    private bool held;
    private scr_e_hydrogen scr_user;
    private int state;
    private Vector3 diff;
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        anim = GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Attaches to the first hydrogen enemy it meets and never changes after that.
        if (other.gameObject.CompareTag("Enemy") && !held && other.GetComponent<scr_e_hydrogen>())
        {
            user = other.gameObject;
            scr_user = user.GetComponent<scr_e_hydrogen>();
            held = true;
        }
    }

    void Update()
    {
        if (held)
        {
            Vector3 gunScale = transform.localScale;
            gunScale.y = user.transform.localScale.x;
            transform.localScale = gunScale;
            transform.position = new Vector3(xUser, yUser, 1);
        }
        if (state < 1 && player != null)
        {
            // diff is only refreshed while state is below 1, so bullets fired during a shot use
            // the direction from when aiming stopped.
            diff = player.transform.position - transform.position;
            diff.Normalize();
            float rot_z = Mathf.Atan2(diff.y * -1, diff.x * -1) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
        }
    }

    public void shotStart()
    {
        state = 1;
        anim.SetInteger("state", 1);
    }

    public void shotBullet()
    {
        var bullet = Instantiate(preBullet, transform.position, transform.rotation);
        // diff is normalized, so bulletSpeed alone sets the size of the force.
        bullet.AddForce(diff * bulletSpeed);
		FindObjectOfType<AudioManager>().Play("shot2");
    }

    public void shotEnd()
    {
        state = 0;
        anim.SetInteger("state", 0);
        scr_user.state = 0;
    }
}
