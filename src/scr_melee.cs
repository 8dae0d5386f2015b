/*
 * Player melee weapon that is placed and rotated each frame from values the player writes. It is
 * drawn on the weapons or weapons2 sorting layer depending on direct, and it damages enemies while
 * a strike is active. Damage depends on the animator's type: 5, 10, 20 or 15 for types 1 to 4.
 * StrikeStart and StrikeEnd dash and release the player through the skill button. Stop hides the
 * weapon and resets the player's state. None of these is called in this file.
 */
using UnityEngine;

public class scr_melee : MonoBehaviour
{
    
    [HideInInspector]
    public int direct;
    [HideInInspector]
    public float xUser, yUser;

    [HideInInspector]
    public GameObject skill;
    [HideInInspector]
    public scr_skill_button scr_skill;

    private Animator anim;

    private GameObject player;
    private PlayerMovement scr_player;
    private Animator player_anim;
    private Rigidbody2D player_rb2d;

    private SpriteRenderer sr;

    private bool strike;
    /// <summary>
    /// The flag is static and shared by every enemy. StrikeStart clears it, and while it is true
    /// each scr_enemy sets its own hitted flag.
    /// </summary>
    public static bool hitting;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        player = GameObject.FindWithTag("Player");
        scr_player = player.GetComponent<PlayerMovement>();
        player_anim = player.GetComponent<Animator>();
        player_rb2d = player.GetComponent<Rigidbody2D>();

        sr = GetComponent<SpriteRenderer>();

        // The weapon turns itself off after caching its references, so it stays hidden until
        // something activates it.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (anim.GetInteger("type") == 4)
        {
            // Type 4 tints the weapon a fixed green each frame.
            sr.color = new Color(0.05f, 0.7f, 0.4f, 1f);
        }
    }

    void LateUpdate()
    {
        // Facing the player
        transform.rotation = Quaternion.Euler(0f, 0f, -scr_player.direction - 180);
        // Positionig
        transform.position = new Vector3(xUser, yUser - 0.2f, 1f);

        // Values of direct above 1 use weapons2 and values below 2 use weapons, so every int falls
        // into exactly one branch.
        if (direct > 1)
        {
            sr.sortingOrder = 0;
            sr.sortingLayerName = "weapons2";
        }

        if (direct < 2)
        {
            sr.sortingOrder = 0;
            sr.sortingLayerName = "weapons";
        }
    }

    void Face()
    {
        transform.rotation = Quaternion.Euler(0f, 0f, -scr_player.direction - 180);
    }

    void StrikeStart() 
    {
        hitting = false;
        strike = true;
        // The skill button is looked up on every call, so skill must be assigned before a strike
        // begins.
        scr_skill = skill.GetComponent<scr_skill_button>();
        scr_skill.Dash();
    }

    void StrikeEnd() 
    {
        strike = false;
        scr_skill = skill.GetComponent<scr_skill_button>();
        scr_skill.PlayerNeutral();
    }

    /// <summary>
    /// This runs every physics step while the trigger overlaps, so the red flash repeats. Damage
    /// applies only when hitted is set, and it is cleared right after.
    /// </summary>
    void OnTriggerStay2D (Collider2D other) 
    {
        if (other.gameObject.CompareTag("Enemy") && strike) 
        {
            SpriteRenderer sr_enemy = other.GetComponent<SpriteRenderer>();
            scr_enemy scr = other.GetComponent<scr_enemy>();
            sr_enemy.color = Color.red;
            scr.Invoke("StopColourRender", 0.1f);
            if (scr.hitted) 
            {
                scr.hitted = false;
                if (anim.GetInteger("type") == 1)
                {
                    scr.hp -= 5;
                }
                if (anim.GetInteger("type") == 2)
                {
                    scr.hp -= 10;
                }
                if (anim.GetInteger("type") == 3)
                {
                    scr.hp -= 20;
                }
                if (anim.GetInteger("type") == 4)
                {
                    scr.hp -= 15;
                }
                // The weapon is the knock-back source, so the enemy is pushed away from it with
                // power 25.
                scr.KnockBack(gameObject, 25);
                FindObjectOfType<AudioManager>().Play("hitBody");
            }
        }
    }

    void Stop () 
    {
        gameObject.SetActive(false);
        // Resetting the player's static state to 0 lets normal play resume.
        PlayerMovement.state = 0;
        scr_player.strike = false;
    }
}
