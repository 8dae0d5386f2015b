/*
 * Expanding, fading area that poisons enemies: each frame it grows and loses alpha until it is
 * destroyed. An enemy it touches that is not yet poisoned flashes green and gets a type 4 effector
 * that follows and damages it.
 */
using UnityEngine;

public class scr_clskill : MonoBehaviour
{
    public GameObject prefab;

    // Update is called once per frame
    void Update()
    {
        // Scale grows by 20 per second on each axis and alpha drops by 1 per second, so from full
        // alpha the object lasts about one second.
        transform.localScale += Vector3.one * 20 * Time.deltaTime;
        Color colour = GetComponent<SpriteRenderer>().color;
        colour.a = colour.a - 1 * Time.deltaTime;
        GetComponent<SpriteRenderer>().color = colour;
        if (colour.a <= 0) 
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Enemy"))
        {
            SpriteRenderer sr = other.GetComponent<SpriteRenderer>();
            scr_enemy scr = other.GetComponent<scr_enemy>();
            // The poisoned flag stops a second touch from adding another effector to the same
            // enemy; no code here sets it back to false.
            if (!scr.poisoned)
            {
                sr.color = Color.green;
                scr.Invoke("StopColourRender", 0.1f);
                scr.poisoned = true;
                GameObject effect = Instantiate(prefab, other.transform.position, Quaternion.identity);
                scr_effector scr_effect = effect.GetComponent<scr_effector>();
                scr_effect.type = 4;
                scr_effect.target = other.gameObject;
            }
        }
    }
}
