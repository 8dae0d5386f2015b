/*
 * A melee enemy that waits, randomly starts walking straight at the player, and once close enough
 * winds up an attack that records the direction to the player for a later dash. state and hit
 * together gate contact damage: only state 2 with hit 2 hurts the player, and hit is cleared after
 * one contact. An animator stun flag forces state 3 and releases it to 0, and when scr_enemy hp
 * drops below 1 a corpse takes over its type and facing.
 */
using UnityEngine;

public class scr_e_metal : MonoBehaviour
{
    public float moveSpeed; 
    public float meleeRange;
    public float dashSpeed;
    public int damage;
    public float pushBack;
    public int code;
    public GameObject preCorpse;


    [HideInInspector]
    public int state;      // 0: close, 1: follow, 2: attack, 3: stun
    [HideInInspector]
    public int type;

    GameObject player;
    Rigidbody2D rb2d;
    BoxCollider2D bc2d;
    Animator anim;
    SpriteRenderer sr;
    scr_enemy scr_self;
    Animator c_anim; 

    SpriteRenderer player_sr;
    PlayerMovement scr_player;
    int left;
    /// <summary>
    /// 0 means no attack, 1 is set when the wind-up starts and 2 by Dash; only 2 lets a contact
    /// deal damage.
    /// </summary>
    int hit = 0;        // dash・捨て身攻撃
    Vector3 direct;     // 攻撃時の初期位置記録用

    void Start()
    {
        type = code;        // 番号をanimatorに反映

        player = GameObject.FindWithTag("Player");
        rb2d = GetComponent<Rigidbody2D>();
        bc2d = GetComponent<BoxCollider2D>();
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        scr_self = GetComponent<scr_enemy>();
        
        player_sr = player.GetComponent<SpriteRenderer>();
        scr_player = player.GetComponent<PlayerMovement>();

        FacingPlayer();
    }

    void Update()
    {


        if(anim.GetBool("stun")) state = 3;     // stun
        if(!anim.GetBool("stun") && state == 3) state = 0;
        if(scr_self.hp < 1) {           // death
            Destroy(gameObject);
            GameObject Corpse = Instantiate(preCorpse, transform.position, Quaternion.identity);
            c_anim = Corpse.GetComponent<Animator>();
            c_anim.SetInteger("type", type);

            Corpse.transform.localScale = transform.localScale;     // 向きを反映
        }


        FacingPlayer();     // 向き

        // With a 1.5% chance per frame, idling lasts about 67 frames on average before walking
        // starts.
        if(state < 1 && Random.value < .015f) {     // 待機⇒歩行 (フレーム開始時1回のみ)
            state = 1;
            anim.SetInteger("state", 1);
        }
        if(state == 1 && PlayerMovement.state < 3) {     // 徘徊
            Walk();
        }


        // メレー攻撃
        if(player != null)
        {
            Vector3 diff = player.transform.position - transform.position;
            // meleeRange is compared with a squared distance, so a value of 4 triggers the attack
            // within 2 units.
            if(diff.sqrMagnitude < meleeRange && state == 1) {
                Atk();
                state = 2;
                anim.SetInteger("state", 2);
            }
        }
    }
    void Walk() {
        if(player != null)
        {
            Vector3 diff = player.transform.position - transform.position;
            // Recomputed each frame, so the enemy keeps steering at the player at a constant
            // moveSpeed whatever the distance.
            rb2d.velocity = new Vector2(diff.x, diff.y).normalized * moveSpeed;
        }
    }
    void Atk() {
        if(PlayerMovement.state < 3) {
            // Higher drag bleeds off the walking speed; the player offset is frozen here so the
            // dash keeps this aim even if the player moves.
            rb2d.drag = 10f;
            direct = player.transform.position - transform.position;
            hit = 1;
        }
    }
    void Dash() {
        hit = 2;        // ダメージ転換
        rb2d.velocity = new Vector2(direct.x, direct.y).normalized * dashSpeed;
    }
    void OnTriggerStay2D(Collider2D other) {    // ダメージ・押し出し
        if(other.gameObject.CompareTag("Player") && state == 2 && hit == 2) {
            if(!scr_player.shield) {
                PlayerMovement.hp -= damage;

                player_sr.color = Color.red;            // ダメージ表現
                scr_player.Invoke("StopColourRender", .1f);

                scr_player.KnockBack(gameObject, pushBack);      // knock back
                // Clearing hit stops OnTriggerStay2D, which runs every physics step while
                // overlapping, from dealing damage again in the same dash.
                hit = 0;
            }
            else {
                state = 0;
                anim.SetInteger("state", 0);
                hit = 0;
                // A shielded player instead pushes the enemy away with force 15 and cancels its
                // attack.
                GetComponent<scr_enemy>().KnockBack(other.gameObject, 15f);
            }
        }
    }
    void Neutral() {
        state = 0;
        anim.SetInteger("state", 0);
        rb2d.velocity = Vector2.zero;
        // Drag goes back to 5 from the 10 set by Atk.
        rb2d.drag = 5f;
        hit = 0;
    }
    void FacingPlayer() {
        if(state < 2) {
            if(player != null)
            {
                Vector3 ls = transform.localScale;
                // Example: enemy at x 5 and player at x 2 give a positive x scale and left 1; the
                // flip is skipped while attacking or stunned.
                ls.x = ((transform.position.x > player.transform.position.x) ? 
                        Mathf.Abs(ls.x) : Mathf.Abs(ls.x) * -1);
                left = ((transform.position.x > player.transform.position.x) ? 
                        1 : -1);
                transform.localScale = ls;
            }
        }
        if(player != null)
        {
            if(transform.position.y < player.transform.position.y) anim.SetBool("lookUp", true);
            else anim.SetBool("lookUp", false);
        }
    }
}
