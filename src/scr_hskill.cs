using UnityEngine;

public class scr_hskill : MonoBehaviour
{
    // Start is called before the first frame update
    private Color colo;
    void Start()
    {
        colo = GetComponent<SpriteRenderer>().color;
    }

    // Update is called once per frame
    void Update()
    {
        // Fades by 3 alpha per second; starting from alpha 1, it vanishes after about a third of a
        // second.
        colo.a -= 3f * Time.deltaTime;
        GetComponent<SpriteRenderer>().color = colo;
        if (colo.a <= 0) 
        {
            Destroy(gameObject);
        }
    }
}
