/*
 * Win-screen body: WinMenu shows the win menu, marks the game paused and won, stops time and plays
 * the win sound only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scr_body2 : MonoBehaviour
{
    bool sound;
    [HideInInspector]
    public GameObject WinMenuUI;

    public void WinMenu()
    {
        WinMenuUI.SetActive(true);
        scr_pause_menu.GameIsPaused = true;
        scr_pause_menu.won = true;
        Time.timeScale = 0f;

        if (!sound)
        {
            FindObjectOfType<AudioManager>().Play("win");
            sound = true;
        }
    }
}
