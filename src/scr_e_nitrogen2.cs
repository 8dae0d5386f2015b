/*
 * A gun that attaches to a nitrogen enemy, rides at the anchor point that enemy writes into xUser
 * and yUser, and keeps aiming at the player while idle. shotStart sets the animator state;
 * shotBullet and shotEnd fire one bullet and then return both gun and owner to state 0.
 */
using UnityEngine;

public class scr_e_nitrogen2 : MonoBehaviour
{
    public Rigidbody2D preBullet;
    public float bulletSpeed;
    public float xUser;
    public float yUser;

    GameObject player;
    GameObject user;
    Animator anim;
    scr_e_nitrogen scr_user;

    bool held = false;
    int state = 0;  // 0: down, 1: atk
    Vector3 diff;
    float rot_z;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        anim = GetComponent<Animator>();
    }
    void OnTriggerEnter2D(Collider2D other) {
        // Latches onto the first nitrogen enemy it touches.
        if(other.gameObject.CompareTag("Enemy") && !held && other.GetComponent<scr_e_nitrogen>()) {
            user = other.gameObject;
            scr_user = user.GetComponent<scr_e_nitrogen>();
            held = true;
        }
    }
    void Update()
    {
        if(held) {
            Vector3 myLs = transform.localScale;
            // The owner's x scale sign goes into y, mirroring the rotated gun vertically when the
            // owner flips.
            myLs.y = user.transform.localScale.x;
            transform.localScale = myLs;
            transform.position = new Vector3(xUser, yUser, 1f);
        }
        if(state < 1 && player != null)
        {
            diff = player.transform.position - transform.position;
            diff.Normalize();
            // Points local -x at the player: a player straight to the right gives 180 degrees.
            rot_z = Mathf.Atan2(-diff.y, -diff.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
        }
    }
    public void shotStart() {
        state = 1;
        anim.SetInteger("state", 1);
    }
    public void shotBullet() {       // event
        float r = 2.5f;
        // Adding 180 turns the angle back toward the player, so the bullet spawns 2.5 units out on
        // that side; aim keeps its last idle value during a shot.
        float th = (rot_z + 180f) * Mathf.Deg2Rad;
        float x = Mathf.Cos(th) * r;
        float y = Mathf.Sin(th) * r;
        Vector3 bpos = new Vector3(x, y, 0) + transform.position;

        Rigidbody2D bullet = Instantiate(preBullet, bpos, transform.rotation);
        bullet.AddForce(diff * bulletSpeed);
        FindObjectOfType<AudioManager>().Play("shot2");
    }
    public void shotEnd() {         // event    
        state = 0;
        anim.SetInteger("state", 0);
        scr_user.state = 0;
    }
}
