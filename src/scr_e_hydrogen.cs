/*
 * Controls an enemy that carries a separately spawned gun object. While idle it may wander in a
 * random direction for two seconds or tell the gun to start a shot. Every frame it writes the
 * gun's position and copies its own tint onto the gun. State is 0 idle, 1 wandering, 2 shooting
 * and 3 stunned, and the gun's shotEnd sets it back to 0. At hp below 1 both objects are destroyed
 * and a corpse is spawned.
 */
using UnityEngine;

public class scr_e_hydrogen : MonoBehaviour
{
    public float moveSpeed;
    public GameObject prefab;
    public GameObject preCorpse;
    [HideInInspector]
    public int type = 3;
    [HideInInspector]
    public int state;
    private GameObject player;
    private GameObject gun;
    private Rigidbody2D rb2d;
    private BoxCollider2D bc2d;
    private Animator anim;
    private Animator c_anim;
    private SpriteRenderer sr;
    private SpriteRenderer sr_gun;
    private float dir;
    private int left;
    private scr_e_hydrogen2 scr_gun;
    private scr_enemy scr_self;
    
    void Start()
    {
        gun = Instantiate(prefab, transform.position, Quaternion.identity);
        player = GameObject.FindWithTag("Player");
        rb2d = GetComponent<Rigidbody2D>();
        bc2d = GetComponent<BoxCollider2D>();
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        scr_gun = gun.GetComponent<scr_e_hydrogen2>();
        sr_gun = gun.GetComponent<SpriteRenderer>();
        scr_self = GetComponent<scr_enemy>();
        FacingPlayer();
    }

    void Update()
    {
        if (anim.GetBool("stun"))
        {
            state = 3;
        }
        if(!anim.GetBool("stun")&& state ==3)
        {
            state = 0;
        }
        if (scr_self.hp < 1)
        {
            Destroy(gameObject);
            Destroy(gun);
            var corpse = Instantiate(preCorpse, transform.position, Quaternion.identity);
            c_anim = corpse.GetComponent<Animator>();
            c_anim.SetInteger("type", 3);
            corpse.transform.localScale = transform.localScale;
        }
        FacingPlayer();
        Vector3 pos = transform.position;
        // With the player to the left, left is 1 and the gun sits 1 unit left of the enemy and 0.4
        // above it. When the player is to the right, the gun moves to the other side.
        scr_gun.xUser = pos.x - 1 * left;
        scr_gun.yUser = pos.y + 0.4f;
        if (state < 1 && Random.value<0.005)
        {
            state = 1;
            anim.SetInteger("state", 1);
            dir = Random.Range(0, 360) *Mathf.Deg2Rad;
            // Neutral ends the wander after two seconds, and until then state 1 reapplies the
            // velocity every frame.
            Invoke("Neutral", 2);
        }
        if (state == 1)
        {
            rb2d.velocity = new Vector2(Mathf.Sin(dir), Mathf.Cos(dir)).normalized * moveSpeed;
        }
        // The shot roll comes after the wander roll, so a frame that starts a wander cannot also
        // start a shot.
        if (state < 1&&Random.value<0.01)
        {
            state = 2;
            scr_gun.shotStart();
        }
        sr_gun.color = sr.color;
    }

    void Neutral()
    {
        state = 0;
        anim.SetInteger("state", 0);
    }


    void FacingPlayer()
    {
        if (state < 2 && player != null)
        {
            Vector3 theScale = transform.localScale;
            Vector3 pos = transform.position;
            Vector3 target = player.transform.position;
            theScale.x = (pos.x > target.x) ? Mathf.Abs(theScale.x) : Mathf.Abs(theScale.x) * -1;
            left = (pos.x > target.x) ? 1 : -1;
            transform.localScale = theScale;
        }
    }
}
