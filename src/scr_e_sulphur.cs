/*
 * Sulphur enemy that carries a separately created gun. It keeps the gun beside itself and tinted
 * like its own sprite, turns to face the player, and at random starts a shot through the gun. Its
 * state is 0 when idle, 2 while firing and 3 while stunned; the public Neutral returns it to 0 and
 * is not called in this file. When its hp drops below 1 it removes itself and its gun and leaves a
 * type 13 corpse at the same scale.
 */
using UnityEngine;

public class scr_e_sulphur : MonoBehaviour
{
    public GameObject prefab, preCorpse;
    [HideInInspector]
    public int state, type = 11;

    private GameObject gun, player;
    private Rigidbody2D rb2d;
    private BoxCollider2D bc2d;
    private Animator anim, c_anim;
    private SpriteRenderer sr;
    private scr_e_sulphur2 scr_gun;
    private SpriteRenderer sr_gun;
    private scr_enemy scr_self;
    private int left;

    void Start()
    {
        // The gun is created at this enemy's position, and that is where the gun's trigger picks
        // this enemy as its user.
        gun = Instantiate(prefab, transform.position, Quaternion.identity);
        player = GameObject.FindWithTag("Player");
        rb2d = GetComponent<Rigidbody2D>();
        bc2d = GetComponent<BoxCollider2D>();
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        scr_gun = gun.GetComponent<scr_e_sulphur2>();
        sr_gun = gun.GetComponent<SpriteRenderer>();
        scr_self = GetComponent<scr_enemy>();
        FacingPlayer();
    }

    // Update is called once per frame
    void Update()
    {
        // The stun flag is set and cleared by scr_enemy. State 3 blocks both facing and firing
        // until the flag clears, and then state drops back to 0.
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
            Destroy(gun);
            GameObject corpse = Instantiate(preCorpse, transform.position, Quaternion.identity);
            c_anim = corpse.GetComponent<Animator>();
            c_anim.SetInteger("type", 13);
            corpse.transform.localScale = transform.localScale;
        }

        FacingPlayer();
        
        Vector3 position = transform.position;
        // left is 1 when the player is to the left, so the gun sits 0.3 units to the side facing
        // the player.
        scr_gun.xUser = position.x - 0.3f * left;
        scr_gun.yUser = position.y;
        // The roll happens every frame, so a 0.015 chance per frame fires on average about once
        // every 67 idle frames.
        if(state < 1 && Random.value < 0.015)
        {
            state = 2;
            scr_gun.shotStart();
            anim.SetInteger("state", 2);
        }
        // Copying the colour makes damage flashes on the body show on the gun too.
        sr_gun.color = sr.color;

    }

    public void Neutral() 
    {
        state = 0;
        anim.SetInteger("state", 0);
    }

    void FacingPlayer() 
    {
        if(state < 2 && player != null) 
        {
            Vector3 scale = transform.localScale;
            Vector3 position = transform.position;
            Vector3 pPosition = player.transform.position;
            // Positive x scale when the player is to the left, negative otherwise. Nothing changes
            // in states 2 and 3, so the enemy keeps its direction while firing or stunned.
            scale.x = position.x > pPosition.x ? Mathf.Abs(scale.x) : Mathf.Abs(scale.x) * -1;
            left = position.x > pPosition.x ? 1 : -1;
            transform.localScale = scale;
        }
    }
}
