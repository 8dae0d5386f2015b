using UnityEngine;

public class scr_hp_bar : MonoBehaviour
{
    public Sprite[] bar;

    private SpriteRenderer sr;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Clamps the shared hp to 5 so it can index bar, which therefore needs at least 6 sprites;
        // negative hp would fall outside the array.
        PlayerMovement.hp = PlayerMovement.hp > 5 ? 5 : PlayerMovement.hp;
        sr.sprite = bar[PlayerMovement.hp];
    }
}
