/*
 * Switches between the start, level select and credits panels, loads saved progress, and dims the
 * background outside the start panel. The static mode lets another scene ask for a panel before
 * loading this one. A value of 1 opens level select, 2 opens credits, and it is reset to 0 once
 * used.
 */
using UnityEngine;
using UnityEngine.UI;

public class scr_main_menu : MonoBehaviour
{
    public GameObject StartMenuUI;
    public GameObject SelectMenuUI;
    public GameObject CreditMenuUI;
    public Image BG;
    public int level;
    public static int mode;
    public static int progress;
    private int state;

    void Awake()
    {
        if (mode == 1) {
            mode = 0;
            SelectMenu();
        }
        if (mode == 2) {
            mode = 0;
            CreditMenu();
        }
    }

    void Start()
    {
        if (PlayerPrefs.HasKey("level"))
        {
            // When no level key is saved, progress keeps its previous static value.
            progress = PlayerPrefs.GetInt("level");
        }
    }

    void Update()
    {
        Color c = BG.color;
        c.a = state == 0 ? 1f : 0.5f;
        BG.color = c;
    }
    public void MainMenu()
    {
        state = 0;
        StartMenuUI.SetActive(true);
        SelectMenuUI.SetActive(false);
        CreditMenuUI.SetActive(false);
    }
    public void SelectMenu()
    {
        state = 1;
        StartMenuUI.SetActive(false);
        SelectMenuUI.SetActive(true);
        CreditMenuUI.SetActive(false);
    }
    public void CreditMenu()
    {
        state = 2;
        StartMenuUI.SetActive(false);
        SelectMenuUI.SetActive(false);
        CreditMenuUI.SetActive(true);
    }
}
