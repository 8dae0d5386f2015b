using UnityEngine;

public class scr_hskill : MonoBehaviour
{
    // Start is called before the first frame update
    private Color color;
    void Start()
    {
        color = GetComponent<SpriteRenderer>().color;
    }

    // Update is called once per frame
    void Update()
    {
        // Fades by 3 alpha per second; starting from alpha 1, it vanishes after about a third of a
        // second.
        color.a -= 3f * Time.deltaTime;
        GetComponent<SpriteRenderer>().color = color;
        if (color.a <= 0) 
        {
            Destroy(gameObject);
        }
    }
}
