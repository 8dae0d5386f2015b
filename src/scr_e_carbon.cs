/*
 * Controls a charging enemy that faces the player while idle, randomly winds up, then dashes
 * toward where the player was at wind-up and hurts the player on contact. The state field runs 0
 * idle, 1 wind-up, 2 charging and 3 stunned, alongside the Animator's stun bool and state integer.
 * Atk and Neutral are scheduled with Invoke. The scr_enemy on the same object supplies hp, and
 * below 1 a corpse is spawned with this object's scale.
 */
using UnityEngine;

public class scr_e_carbon : MonoBehaviour
{
    public float moveSpeed;
    public GameObject preCorpse;
    [HideInInspector]
    public int type = 11;
    [HideInInspector]
    public int state;

    private GameObject player;
    private Rigidbody2D rb2d;
    private BoxCollider2D bc2d;
    private Animator anim;
    private Animator c_anim;
    private SpriteRenderer sr;
    private SpriteRenderer player_sr;
    private scr_enemy scr_self;
    private PlayerMovement scr_player;
    private int left;
    private Vector3 diff;
    void Start()
    {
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
        // Stun is read from the Animator every frame and forces state 3, which interrupts any
        // wind-up or charge. Clearing stun returns the enemy to idle only from state 3.
        if (anim.GetBool("stun"))
        {
            state = 3;
        }
        if (!anim.GetBool("stun") && state == 3)
        {
            state = 0;
        }
        if (scr_self.hp < 1)
        {
            Destroy(gameObject);
            var corpse = Instantiate(preCorpse, transform.position, Quaternion.identity);
            c_anim = corpse.GetComponent<Animator>();
            c_anim.SetInteger("type", 5);
            corpse.transform.localScale = transform.localScale;
        }
        FacingPlayer();
        // The roll happens once per frame, so the chance per second depends on frame rate. At 60
        // fps an 8% roll fires within a second over 99% of the time.
        if (state == 0 && Random.value < 0.08)
        {
            state = 1;
            anim.SetInteger("state", 1);
            Invoke("Atk", 2f);
            // The direction is captured now, so the dash heads for the player's position at
            // wind-up, not at dash time.
            diff = player.transform.position - transform.position;
        }
    }

    void Atk()
    {
        // The charge is skipped if the player state is 3 or more (the wind-up then ends) or this
        // enemy left state 1 during the wind-up, e.g. when stunned.
        if (PlayerMovement.state < 3 && state == 1)
        {
            state = 2;
            anim.SetInteger("state", 2);
            rb2d.velocity = new Vector2(diff.x, diff.y).normalized * moveSpeed;
            // Zero drag keeps the dash at constant speed, and Neutral restores a drag of 5.
            rb2d.drag = 0;
            Invoke("Neutral", 2);
        }
        else if (state == 1)
        {
            Neutral();
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && state == 2)
        {
            if (!scr_player.shield)
            {
                PlayerMovement.hp--;
                player_sr.color = Color.red;
                scr_player.Invoke("StopColourRender", 0.1f);
                scr_player.KnockBack(gameObject, 15f);
                Neutral();
            }
            else
            {
                // Against a shield the charge deals no damage, the enemy goes back to idle, and
                // scr_enemy.KnockBack is called with the player object.
                state = 0;
                anim.SetInteger("state", 0);
                GetComponent<scr_enemy>().KnockBack(other.gameObject, 15f);
            }
        }
        if (other.gameObject.CompareTag("Wall") && state == 2)
        {
            Neutral();
        }
    }

    void Neutral()
    {
        state = 0;
        anim.SetInteger("state", 0);
        rb2d.velocity = Vector2.zero;
        rb2d.drag = 5;
    }

    void FacingPlayer()
    {
        if (state < 1 && player != null)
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
