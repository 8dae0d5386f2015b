/*
 * Drives a skill button that shows an element chosen by type. At start it registers itself with
 * the PlayerMovement on the Player-tagged object and hides. Each frame, a type above zero makes
 * the button visible and maps specific values to a colour and label, while 100 switches it to a
 * larger Finish button using the second sprite. Zero or below hides it again. The static skill_cd
 * exposes the Inspector cooldown array to other code through a static field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class scr_drain : MonoBehaviour
{
    [HideInInspector]
    public Image image;
    [HideInInspector]
    public int type;
    public Text text;
    public int[] skillCd;
    public Sprite sprite2;
    public static int[] skill_cd;
    private GameObject player;
    private PlayerMovement scr_player;
    private Sprite sprite1;
    void Start()
    {
        // Needs an object tagged Player that carries PlayerMovement, because the next line
        // dereferences the result.
        player = GameObject.FindWithTag("Player");
        scr_player = player.GetComponent<PlayerMovement>();
        scr_player.drain = gameObject;
        scr_player.scr_drainButton = GetComponent<scr_drain>();
        image = GetComponent<Image>();
        sprite1 = image.sprite;
        // Arrays are reference types, so this shares the Inspector array itself, and the last
        // scr_drain to start decides which array skill_cd holds.
        skill_cd = skillCd;
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
    }
    void Update()
    {
        if (type > 0)
        {
            // Alpha, sprite, scale and font size are reset before the switch so a previous Finish
            // look does not carry over. Type values with no case keep the image's current colour
            // and the previous label.
            image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
            text.color = Color.black;
            image.sprite = sprite1;
            transform.localScale = Vector3.one;
            text.fontSize = 90;
            switch (type)
            {
                case 3:
                    image.color = Color.blue;
                    text.text = "H";
                    break;
                case 5:
                    image.color = Color.black;
                    text.text = "C";
                    text.color = Color.white;
                    break;
                case 7:
                    image.color = Color.cyan;
                    text.text = "N";
                    break;
                case 11:
                    image.color = Color.white;
                    text.text = "O";
                    break;
                case 13:
                    image.color = Color.red;
                    text.text = "S";
                    break;
                case 17:
                    image.color = Color.green;
                    text.text = "Cl";
                    break;
                case 19:
                    image.color = Color.yellow;
                    text.text = "Na";
                    break;
                case 23:
                    image.color = Color.white;
                    text.text = "Mg";
                    break;
                case 29:
                    image.color = new Color(254f / 255f, 161f / 255f, 0f, 1f);
                    text.text = "Fe";
                    break;
                case 31:
                    image.color = new Color(13f / 255f, 152f / 255f, 186f / 255f, 1f);
                    text.text = "Cu";
                    break;
                case 100:
                    image.color = Color.white;
                    text.text = "Finish";
                    image.sprite = sprite2;
                    transform.localScale = Vector3.one * 2;
                    text.fontSize = 35;
                    break;
                default:
                    break;
            }
        }
        else {
            // Hiding only zeroes alpha, so the colour and label are kept for when type becomes
            // positive again.
            image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
            text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
        }
    }
}
