/*
 * Visual effect whose behaviour depends on type, which its creator sets right after creating it
 * and so before Start runs. Types 2 and 3 follow the player while PlayerMovement.state is below 3.
 * Type 3 also starts small and grows to 2.5. Type 4 follows a target enemy, grows, turns
 * translucent and drains 1 hp every 2 seconds until the target's hp reaches 0.
 */
using UnityEngine;

public class scr_effector : MonoBehaviour
{
    [HideInInspector]
    public int type;
    [HideInInspector]
    public GameObject target;

    private GameObject player;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        anim = GetComponent<Animator>();
        if (type == 3)
        {
            transform.localScale = Vector3.one * 0.1f;
        }
        if (type == 4) 
        {
            // Poison reschedules itself, so this starts a 2-second tick that repeats until this
            // object is destroyed.
            Invoke("Poison", 2f);
            transform.localScale *= 1.5f;
            Color color = GetComponent<SpriteRenderer>().color;
            color.a = 0.8f;
            GetComponent<SpriteRenderer>().color = color;
        }
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetInteger("type", type);
        if (type == 2 || type == 3) 
        {
            if (PlayerMovement.state < 3) 
            {
                transform.position = player.transform.position;
            }
        }
        Vector3 scale = transform.localScale;
        if (type == 3 && scale.x < 2.5f) 
        {
            // Growth is 0.2 per frame, not per second, so starting from 0.1 the scale reaches 2.5
            // after about 12 frames.
            scale = scale + Vector3.one * 0.2f;
            transform.localScale = scale;
        }

        if (type == 4)
        {
            // The effect removes itself once its target has no hp left.
            if (target.GetComponent<scr_enemy>().hp <= 0)
            {
                Destroy(gameObject);
            }
            transform.position = target.transform.position;
        }
    }

    void Poison()
    {
        Invoke("Poison", 2f);
        scr_enemy scr = target.GetComponent<scr_enemy>();
        target.GetComponent<SpriteRenderer>().color = Color.green;
        scr.Invoke("StopColourRender", 0.1f);
        scr.hp = scr.hp - 1;
    }

    /// <summary>
    /// End destroys the object only while this component is enabled.
    /// </summary>
    public void End() 
    {
        if (enabled) 
        {
            Destroy(gameObject);
        }
    }
}
