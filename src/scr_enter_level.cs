/*
 * A level button that shows its index, dims to half alpha when beyond saved progress, and loads
 * its scene only at full opacity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class scr_enter_level : MonoBehaviour
{
    public int levelIndex;
    public Text text;
    public void Start()
    {
        text.text = "" + levelIndex;
    }

    private void Update()
    {
        // Level 1 is always open. Once dimmed, the alpha is not raised again here.
        if (levelIndex > scr_main_menu.progress && levelIndex != 1)
        {
            Color c = GetComponent<Image>().color;
            c.a = 0.5f ;
            GetComponent<Image>().color = c;
        }
    }

    public void EnterLevel()
    {
        if (GetComponent<Image>().color.a == 1f)
        {
            SceneManager.LoadScene(levelIndex);
        }
    }
}
