/*
 * A ranged enemy that spawns its own gun object and drives it every frame, writing the gun's
 * anchor point, offset by facing, and copying its sprite color to the gun. From idle, one
 * per-frame roll starts a three-second wander in a random direction and another starts a shot
 * through the gun, whose shotEnd returns state to 0. Death removes both objects and leaves a
 * corpse with type 7.
 */
using UnityEngine;

public class scr_e_nitrogen : MonoBehaviour
{
    public float moveSpeed;
    [HideInInspector]
    public int type = 7;
    public GameObject prefab;
    public GameObject preCorpse;

    [HideInInspector]
    public int state;   // 0: close, 1: follow, 2: shoot, 3: stun

    GameObject gun;
    GameObject player;
    Rigidbody2D rb2d;
    BoxCollider2D bc2d;
    Animator anim;
    SpriteRenderer sr;
    scr_e_nitrogen2 scr_gun;
    SpriteRenderer sr_gun;
    scr_enemy scr_self;
    Animator c_anim; 

    float dir;      // direction
    int left;

    void Start()
    {
        gun = Instantiate(prefab, transform.position, Quaternion.identity);

        player = GameObject.FindWithTag("Player");
        rb2d = GetComponent<Rigidbody2D>();
        bc2d = GetComponent<BoxCollider2D>();
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        scr_gun = gun.GetComponent<scr_e_nitrogen2>();
        sr_gun = gun.GetComponent<SpriteRenderer>();
        scr_self = GetComponent<scr_enemy>();

        FacingPlayer();
    }

    void Update()
    {
        if(anim.GetBool("stun")) state = 3;     // stun
        if(!anim.GetBool("stun") && state == 3) state = 0;
        if(scr_self.hp < 1) {           // death
            Destroy(gameObject);
            Destroy(gun);
            GameObject Corpse = Instantiate(preCorpse, transform.position, Quaternion.identity);
            c_anim = Corpse.GetComponent<Animator>();
            c_anim.SetInteger("type", 7);

            Corpse.transform.localScale = transform.localScale;     // 向きを反映
        }



        FacingPlayer();     // 向き

        // 銃の位置への反映
        Vector3 pos = transform.position;
        // left is 1 when the enemy is right of the player, placing the gun 0.2 units to the right
        // and 0.5 below.
        scr_gun.xUser = pos.x + .2f * left;
        scr_gun.yUser = pos.y - .5f;

        if(state < 1 && Random.value < .005f) {     // 待機⇒徘徊 (フレーム開始時1回のみ)
            state = 1;
            anim.SetInteger("state", 1);
            // Whole degrees 0 to 359; with Sin for x and Cos for y, 0 points straight up and 90
            // points right.
            dir = Random.Range(0, 360) * Mathf.Deg2Rad;
            Invoke("Neutral", 3f);
        }
        if(state == 1) {
            rb2d.velocity = new Vector2(Mathf.Sin(dir), Mathf.Cos(dir)).normalized * moveSpeed;
        }

        // Skipped in a frame where wandering just began, since state is already 1.
        if(state < 1 && Random.value < .01f) {      // 射撃
            state = 2;
            scr_gun.shotStart();
        }
        sr_gun.color = sr.color;
    }

    void Neutral() {
        state = 0;
        anim.SetInteger("state", 0);
    }
    void FacingPlayer() {
        // Facing freezes while shooting or stunned.
        if(state < 2) {
            if(player != null)
            {
                Vector3 ls = transform.localScale;
                ls.x = ((transform.position.x > player.transform.position.x) ? 
                        Mathf.Abs(ls.x) : Mathf.Abs(ls.x) * -1);
                left = ((transform.position.x > player.transform.position.x) ? 
                        1 : -1);
                transform.localScale = ls;
            }
        }
    }
}
