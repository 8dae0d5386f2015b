/*
 * A gun that attaches to the first oxygen enemy it touches, follows the anchor that enemy writes
 * into xUser and yUser, aims at the player while idle, and through shotBullet and shotEnd fires a
 * bullet from its own position and then returns itself and its owner to state 0.
 */
using UnityEngine;

public class scr_e_oxygen2 : MonoBehaviour
{
    public Rigidbody2D preBullet;
    public float bulletSpeed;
    public float xUser;
    public float yUser;

    GameObject player;
    GameObject user;
    Animator anim;
    scr_e_oxygen scr_user;

    bool held = false;
    int state = 0;  // 0: down, 1: atk
    Vector3 diff;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        anim = GetComponent<Animator>();
    }
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.CompareTag("Enemy") && !held && other.GetComponent<scr_e_oxygen>()) {
            user = other.gameObject;
            scr_user = user.GetComponent<scr_e_oxygen>();
            held = true;
        }
    }
    void Update()
    {
        if(held) {
            Vector3 myLs = transform.localScale;
            // Copying the owner's x scale into y mirrors the gun vertically whenever the owner
            // turns.
            myLs.y = user.transform.localScale.x;
            transform.localScale = myLs;
            transform.position = new Vector3(xUser, yUser, 1f);
        }
        if(state < 1 && player != null)
        {
            diff = player.transform.position - transform.position;
            diff.Normalize();
            float rot_z = Mathf.Atan2(-diff.y, -diff.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
        }
    }
    public void shotStart() {
        state = 1;
        anim.SetInteger("state", 1);
    }
    public void shotBullet() {       // event
        Rigidbody2D bullet = Instantiate(preBullet, transform.position, transform.rotation);
        // diff holds the last idle aim, since it is not updated while state is 1.
        bullet.AddForce(diff * bulletSpeed);
        FindObjectOfType<AudioManager>().Play("shot2");
    }
    public void shotEnd() {         // event
        state = 0;
        anim.SetInteger("state", 0);
        scr_user.state = 0;
    }
}
