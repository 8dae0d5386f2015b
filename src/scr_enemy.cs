/*
 * Shared enemy state that weapons and skills read and write: hp and the freeze, poison and hit
 * flags. Knock-back sets a stun flag in the animator, and it clears once the body slows below
 * speed 1 while not frozen.
 */
using UnityEngine;

public class scr_enemy : MonoBehaviour
{
    public int hp;
    private SpriteRenderer sr;
    private Animator anim;
    private Rigidbody2D rb2d;
    [HideInInspector]
    public bool freeze, poisoned, hitted;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (rb2d.velocity.magnitude < 1 && !freeze)
        {   
            anim.SetBool("stun", false);     
            rb2d.drag = 5;
        }
        if (freeze) 
        {
            anim.SetBool("stun", true);
        }

        // Melee damage only applies while this flag is set, and the melee clears it on each hit.
        if (scr_melee.hitting) 
        {
            hitted = true;
        }
    }

    public void Unfreeze() 
    {
        freeze = false;
        anim.SetBool("stun", false);
        sr.color = Color.white;
    }

    public void StopColourRender() 
    {
        // After a damage flash, a frozen enemy goes back to cyan instead of white.
        if (!freeze)
        {
            sr.color = Color.white;
        }
        else
        {
            sr.color = Color.cyan;
        }
    }

    public void KnockBack(GameObject other, float power)
    {
        anim.SetBool("stun", true);
        rb2d.drag = 20;
        // Velocity is the offset from the source times power, so it grows with distance: 0.5 units
        // away with power 25 gives speed 12.5. Drag 20 damps it until Update resets drag to 5
        // below speed 1.
        rb2d.velocity = new Vector2(transform.position.x - other.transform.position.x, transform.position.y - other.transform.position.y) * power;
    }
}
