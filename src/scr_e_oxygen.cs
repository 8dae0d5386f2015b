/*
 * A ranged enemy built like the nitrogen one: it spawns and positions its own gun, copies its
 * color to it, randomly wanders for three seconds or fires through the gun from idle, and leaves a
 * type 11 corpse on death. Here the wander chance is 0.75% and the shot chance 1.5% per frame, and
 * the gun sits level with the body.
 */
using UnityEngine;

public class scr_e_oxygen : MonoBehaviour
{
    public float moveSpeed;
    [HideInInspector]
    public int type = 11;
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
    scr_e_oxygen2 scr_gun;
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
        scr_gun = gun.GetComponent<scr_e_oxygen2>();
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
            c_anim.SetInteger("type", 11);

            Corpse.transform.localScale = transform.localScale;     // 向きを反映
        }



        FacingPlayer();     // 向き

        // 銃の位置への反映
        Vector3 pos = transform.position;
        // With left 1, enemy right of the player, the gun sits 0.3 units left of centre; with -1,
        // 0.3 to the right.
        scr_gun.xUser = pos.x - .3f * left;
        scr_gun.yUser = pos.y;

        if(state < 1 && Random.value < .0075f) {     // 待機⇒徘徊 (フレーム開始時1回のみ)
            state = 1;
            anim.SetInteger("state", 1);
            dir = Random.Range(0, 360) * Mathf.Deg2Rad;
            Invoke("Neutral", 3f);
        }
        if(state == 1) {
            // Recomputed each frame from the fixed dir until Neutral, invoked 3 seconds after the
            // roll, clears state 1.
            rb2d.velocity = new Vector2(Mathf.Sin(dir), Mathf.Cos(dir)).normalized * moveSpeed;
        }

        // Only reached from idle; a shot sets state 2, which also freezes facing until the gun's
        // shotEnd resets it.
        if(state < 1 && Random.value < .015f) {      // 射撃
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
