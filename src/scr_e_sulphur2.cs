/*
 * Gun held by a sulphur enemy. Once attached, it moves to the xUser and yUser position its user
 * writes each frame and mirrors the user's facing. While idle it aims at the player. shotStart
 * sets it to state 1, which stops the aiming. shotBullet and shotEnd are not called here: the
 * first fires one bullet along the last aim, and the second returns the gun to idle.
 */
using UnityEngine;

public class scr_e_sulphur2 : MonoBehaviour
{
    public Rigidbody2D preBullet;
    public float bulletSpeed, xUser, yUser;

    private GameObject player, user;
    private Animator anim;
    private scr_e_sulphur scr_user;

    private bool held;
    private int state;

    private Vector3 diff;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        anim = GetComponent<Animator>();
    }
    
    /// <summary>
    /// Attaches to the first sulphur enemy it touches, which is its spawner because it is created at
    /// that position.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.gameObject.CompareTag("Enemy") && !held && other.GetComponent<scr_e_sulphur>()) 
        {
            user = other.gameObject;
            scr_user = user.GetComponent<scr_e_sulphur>();
            held = true;
        }
    }

    void Update()
    {
        if (held) 
        {
            Vector3 scale = transform.localScale;
            // The sign of the user's x scale is copied into this y scale, so the rotated sprite is
            // mirrored to match the user's facing.
            scale.y = user.transform.localScale.x;
            transform.localScale = scale;
            transform.position = new Vector3(xUser, yUser, 1);
        }

        // Aiming stops while state is 1, so the bullet uses the direction captured before the shot
        // began.
        if (state < 1 && player != null) 
        {
            diff = player.transform.position - transform.position;
            diff.Normalize();
            // The angle uses the negated direction, so the sprite's local negative x axis points
            // at the player. For example, a player straight to the right gives 180 degrees.
            float rz = Mathf.Atan2(-diff.y, -diff.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rz);
        }
    }

    public void shotStart() 
    {
        state = 1;
        anim.SetInteger("state", 1);
    }

    public void shotBullet() 
    {
        Rigidbody2D instance = Instantiate(preBullet, transform.position, transform.rotation);
        // diff is normalised, so the applied force has magnitude bulletSpeed.
        instance.AddForce(diff * bulletSpeed);
        FindObjectOfType<AudioManager>().Play("shot2");
    }

    public void shotEnd() 
    {
        state = 0;
        anim.SetInteger("state", 0);
    }

}
