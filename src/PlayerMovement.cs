/*
 * Drives the player character each frame. It reads the joystick into a velocity and a facing
 * angle, and aims at the nearest Enemy-tagged object while shooting or striking. That angle is
 * mapped to one of four animator directions and hand offsets for the spawned gun and melee
 * objects. Health, control state and skill cooldowns are static, so other scripts read and change
 * them directly. Awake resets hp and state, then Start spawns the gun and melee objects that
 * Update drives. Knockback, death and winning move state away from 0, which stops joystick walking
 * and button-held shooting.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 8f;
    public float reloadTime;
    public GameObject prefab;
    public GameObject prefab2;
    public GameObject preBody;
    public GameObject preBody2;
    public Joystick joystick;
    public float shootRange;
    public GameObject LostMenuUI;
    public GameObject WinMenuUI;
    [HideInInspector]
    public GameObject drain;
    [HideInInspector]
    public scr_drain scr_drainButton;
    [HideInInspector]
    public bool shoot;
    [HideInInspector]
    public float direction;
    [HideInInspector]
    public Rigidbody2D rb2d;
    [HideInInspector]
    public int skillShot;
    [HideInInspector]
    public bool shield;
    [HideInInspector]
    public int freeze;
    [HideInInspector]
    public GameObject skill;
    [HideInInspector]
    public bool strike;

    BoxCollider2D bc2d;
    Animator anim;
    FixedJoystick joystickScript;
    SpriteRenderer sr;
    scr_hand scr_gun;
    SpriteRenderer sr_gun;
    scr_melee scr_melee;
    SpriteRenderer sr_melee;
    Animator anim_melee;
    GameObject gun;
    GameObject melee;
    bool reload;

    bool died;
    /// <summary>
    /// Shared by every instance and reset to 5 in Awake; Update clamps negatives to 0 and starts
    /// death once it drops below 1.
    /// </summary>
    public static int hp;
    public static int gunType = 1;
    /// <summary>
    /// Update also uses 3, set on death and on win, which holds the body still and stops the
    /// joystick from changing direction.
    /// </summary>
    public static int state; //0 free, 1 melee, 2 knockback
    public float[] maxCd = new float[10];
    /// <summary>
    /// Remaining cooldown per skill slot in seconds; Start zeroes every slot and Update counts each
    /// one down to 0.
    /// </summary>
    public static float[] cd = new float[10];
    public static float[] max_cd = new float[10];
    void Awake()
    {
        hp = 5;
        state = 0;
        Time.timeScale = 1f;
    }
    void Start()
    {
        // Assigns the array reference, so the static max_cd and this component's maxCd are the
        // same array afterwards.
        max_cd = maxCd;
        rb2d = GetComponent<Rigidbody2D>();
        bc2d = GetComponent<BoxCollider2D>();
        anim = GetComponent<Animator>();
        joystickScript = joystick.GetComponent<FixedJoystick>();
        sr = GetComponent<SpriteRenderer>();
        // 180 points straight down in the angle convention used below, so the player starts in
        // animator direction 1.
        direction = 180;
        gun = Instantiate(prefab, transform.position, Quaternion.identity);
        scr_gun = gun.GetComponent<scr_hand>();
        sr_gun = gun.GetComponent<SpriteRenderer>();
        melee = Instantiate(prefab2, transform.position, Quaternion.identity);
        scr_melee = melee.GetComponent<scr_melee>();
        sr_melee = melee.GetComponent<SpriteRenderer>();
        anim_melee = melee.GetComponent<Animator>();
        for (int i = 0; i < cd.Length; i++)
        {
            cd[i] = 0f;
        }
    }

    void Update()
    {
        Vector2 movement_vector = new Vector2(joystick.Horizontal, joystick.Vertical);
        if (joystickScript.walk && state < 3)
        {
            // Atan2 gets x first, so the angle is measured from straight up and grows clockwise:
            // up is 0, right 90, left -90, down 180 or -180.
            direction = Mathf.Atan2(joystick.Horizontal, joystick.Vertical) * Mathf.Rad2Deg;
        }

        if (state == 0)
        {
            if (joystickScript.walk == true)
            {
                anim.SetBool("walk", true);
                if (freeze == 0)
                {
                    // moveSpeed is in units per second. Any other freeze value leaves velocity
                    // unchanged.
                    rb2d.velocity = movement_vector.normalized * moveSpeed;
                }
                // A freeze value of 1 halves the speed, e.g. 8 becomes 4 units per second.
                if (freeze == 1)
                {
                    rb2d.velocity = movement_vector.normalized * (moveSpeed / 2);
                }

            }
            if (joystickScript.walk == false)
            {
                anim.SetBool("walk", false);
                rb2d.velocity = Vector2.zero;
            }
        }
        // After death or a win the body is held still every frame.
        if (state == 3)
        {
            anim.SetBool("walk", false);
            rb2d.velocity = Vector2.zero;
        }
        //режим стрельбы

        if (CrossPlatformInputManager.GetButtonDown("Shoot") && state == 0)
        {
            StartShoot();
        }

        // Any non-free state also cancels held shooting, so knockback or melee hides the gun.
        if (CrossPlatformInputManager.GetButtonUp("Shoot") || state > 0)
        {
            StopShoot();
        }

        //Разовая стрельба скиллом
        if (skillShot == 1)
        {
            // This runs after the StopShoot check, so a skill shot keeps the gun active even while
            // state is above 0.
            StartShoot();
        }

        if (skillShot == 2)
        {
            // Value 2 ends the skill shot and returns control to the free state.
            skillShot = 0;
            StopShoot();
            state = 0;
        }

        GameObject closestEnemy = FindClosestEnemy();
        // Auto-aim replaces the joystick angle with the angle to the nearest enemy in range.
        if (closestEnemy != null && shoot)
        {
            direction = Mathf.Atan2(closestEnemy.transform.position.x - transform.position.x,
                        closestEnemy.transform.position.y - transform.position.y) * Mathf.Rad2Deg;
        }
        if (closestEnemy != null && strike)
        {
            direction = Mathf.Atan2(closestEnemy.transform.position.x - transform.position.x,
                        closestEnemy.transform.position.y - transform.position.y) * Mathf.Rad2Deg;
        }
        GameObject closestCorpse = FindClosestCorpse();
        if (!closestCorpse)
        {
            scr_drainButton.type = 0;
        }
        if (closestCorpse)
        {
            scr_drainButton.type = closestCorpse.gameObject.GetComponent<scr_corpse>().type;
        }
        // While a skill shot is active this path fires nothing. Otherwise one bullet goes out per
        // reloadTime seconds, and Reloaded clears the flag through Invoke.
        if (shoot && !reload && skillShot == 0)
        {
            scr_gun.ShootBullet();
            reload = true;
            Invoke("Reloaded", reloadTime);
        }
        if (joystickScript.walk == true)
        {
            // Angles exactly on 45, -45, 135 or -135 match no branch, so the previous animator
            // direction stays.
            if (direction > 135 || direction < -135)
            {
                anim.SetInteger("direction", 1);
            }
            if (direction > -135 && direction < -45)
            {
                anim.SetInteger("direction", 2);
            }
            if (direction > -45 && direction < 45)
            {
                anim.SetInteger("direction", 3);
            }
            if (direction > 45 && direction < 135)
            {
                anim.SetInteger("direction", 4);
            }
        }
        // Aiming at an enemy overrides the walking direction set above, and striking in turn
        // overrides shooting.
        if (closestEnemy != null && shoot)
        {
            if (direction > 135 || direction < -135)
            {
                anim.SetInteger("direction", 1);
            }
            if (direction > -135 && direction < -45)
            {
                anim.SetInteger("direction", 2);
            }
            if (direction > -45 && direction < 45)
            {
                anim.SetInteger("direction", 3);
            }
            if (direction > 45 && direction < 135)
            {
                anim.SetInteger("direction", 4);
            }
        }
        if (closestEnemy != null && strike)
        {
            if (direction > 135 || direction < -135)
            {
                anim.SetInteger("direction", 1);
            }
            if (direction > -135 && direction < -45)
            {
                anim.SetInteger("direction", 2);
            }
            if (direction > -45 && direction < 45)
            {
                anim.SetInteger("direction", 3);
            }
            if (direction > 45 && direction < 135)
            {
                anim.SetInteger("direction", 4);
            }
        }
        // Places the hand for the gun and melee object by facing: e.g. facing right with the
        // player at x 3 puts the hand at x 5 and 0.2 above the player.
        if (direction > 135 || direction < -135)
        {
            Vector3 point = transform.position;
            scr_gun.xUser = point.x - 0.8f;
            scr_gun.yUser = point.y - 0.5f;
            scr_gun.direct = 1;
        }
        if (direction > -135 && direction < -45)
        {
            Vector3 point = transform.position;
            scr_gun.xUser = point.x - 1.7f;
            scr_gun.yUser = point.y + 0.2f;
            scr_gun.direct = 2;
        }
        if (direction > -45 && direction < 45)
        {
            Vector3 point = transform.position;
            scr_gun.xUser = point.x + 0.8f;
            scr_gun.yUser = point.y - 0f;
            scr_gun.direct = 3;
        }
        if (direction > 45 && direction < 135)
        {
            Vector3 point = transform.position;
            scr_gun.xUser = point.x + 2;
            scr_gun.yUser = point.y + 0.2f;
            scr_gun.direct = 4;
        }
        scr_melee.xUser = scr_gun.xUser;
        scr_melee.yUser = scr_gun.yUser;
        scr_melee.direct = scr_gun.direct;
        sr_gun.color = sr.color;
        sr_melee.color = sr.color;
        // Clamped so that damage past zero leaves hp at 0 rather than negative.
        hp = (hp < 0) ? 0 : hp;
        // state < 3 makes this start only once. death runs after 1 second of game time, which at
        // the halved time scale is 2 real seconds.
        if (hp < 1 && state < 3)
        {
            Invoke("death", 1f);
            Time.timeScale = 0.5f;
            state = 3;
        }

        for (int i = 0; i < cd.Length; i++)
        {
            cd[i] -= Time.deltaTime;
            cd[i] = (cd[i] < 0) ? 0f : cd[i];
        }

        // Drain types above 99 end the level with a win; lower types do nothing here.
        if (CrossPlatformInputManager.GetButtonDown("Drain") && !scr_pause_menu.GameIsPaused && state < 1)
        {
            if (scr_drainButton.type > 99)
            {
                Win();
            }
        }

        Vector3 theScale = transform.localScale;
        // The sprite is mirrored only during knockback: a positive angle (right half) keeps x
        // positive and anything else flips it. Every other state forces it unmirrored.
        if (state == 2)
        {
            if (direction > 0)
            {
                theScale.x = Mathf.Abs(theScale.x);
            }
            else
            {
                theScale.x = Mathf.Abs(theScale.x) * -1;
            }
            transform.localScale = theScale;
        }
        else
        {
            theScale.x = Mathf.Abs(theScale.x);
            transform.localScale = theScale;
        }

        // Knockback ends once drag has slowed the body below 1 unit per second.
        if (rb2d.velocity.magnitude < 1 && state == 2)
        {
            state = 0;
            anim.SetBool("stun", false);
            rb2d.drag = 0f;
            strike = false;
        }
    }
    /// <summary>
    /// Does nothing while strike is set. Velocity is the offset from the source times power, not
    /// normalised, so the push grows with distance. For example, a source 2 units to the left with
    /// power 5 gives 10 units per second to the right.
    /// </summary>
    public void KnockBack(GameObject other, float power)
    {
        if (!strike)
        {
            state = 2;
            anim.SetBool("stun", true);
            rb2d.drag = 20;
            rb2d.velocity = new Vector2(transform.position.x - other.transform.position.x,
                transform.position.y - other.transform.position.y) * power;
        }
    }
    /// <summary>
    /// Compares squared distances, so shootRange is a squared radius: 25 means within 5 units.
    /// Returns null when no Enemy is that close.
    /// </summary>
    public GameObject FindClosestEnemy()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance && curDistance < shootRange)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }

    /// <summary>
    /// Same search over Corpse tags with a fixed squared radius of 30, about 5.5 units.
    /// </summary>
    public GameObject FindClosestCorpse()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Corpse");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance && curDistance < 30f)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }
    /// <summary>
    /// Restores the tint that matches the freeze level: white when unfrozen, cyan at level 1,
    /// otherwise unchanged.
    /// </summary>
    public void StopColourRender()
    {
        if (freeze == 0)
        {
            sr.color = Color.white;
        }
        if (freeze == 1)
        {
            sr.color = Color.cyan;
        }
    }
    private void Reloaded()
    {
        reload = false;
    }

    /// <summary>
    /// The died flag keeps a second call from spawning another body. The body faces left when the
    /// last angle was negative, i.e. toward the left half.
    /// </summary>
    void death()
    {
        if (!died)
        {
            died = true;
            scr_body body = Instantiate(preBody, transform.position, Quaternion.identity).GetComponent<scr_body>();
            if (direction < 0)
            {
                body.faceLeft = true;
            }
            else
            {
                body.faceLeft = false;
            }
            body.LostMenuUI = LostMenuUI;
            gameObject.GetComponent<Renderer>().enabled = false;
        }
    }

    void StartShoot()
    {
        shoot = true;
        anim.SetBool("shoot", true);
        gun.SetActive(true);
    }
    void StopShoot()
    {
        shoot = false;
        anim.SetBool("shoot", false);
        gun.SetActive(false);
    }

    /// <summary>
    /// Shows the melee object, selects its attack animation by type and hands it the current skill
    /// object.
    /// </summary>
    public void MeleeStart(int type)
    {
        melee.SetActive(true);
        anim_melee.SetInteger("type", type);
        melee.GetComponent<scr_melee>().skill = skill;
    }

    public void MeleeEnd()
    {
        melee.SetActive(false);
    }

    /// <summary>
    /// Calls scr_gun's method by name after 0.1 seconds of game time.
    /// </summary>
    public void Nskill()
    {
        scr_gun.Invoke("Nskill", 0.1f);
    }
    public void Sskill()
    {
        scr_gun.Invoke("Sskill", 0.1f);
    }

    public void Unfreeze()
    {
        freeze = 0;
        sr.color = Color.white;
    }

    /// <summary>
    /// Unlike death, this spawns the win body at once and leaves the time scale alone; state 3
    /// keeps the player still.
    /// </summary>
    public void Win()
    {
        scr_body2 body = Instantiate(preBody2, transform.position, Quaternion.identity).GetComponent<scr_body2>();
        state = 3;
        body.WinMenuUI = WinMenuUI;
        gameObject.GetComponent<Renderer>().enabled = false;
    }
}
