/*
 * The pause and end-of-level menu. Pausing sets Time.timeScale to 0, and each scene-changing
 * handler resets it to 1 and clears GameIsPaused, since both are global and outlive the scene.
 * When the static won flag is set, Update records nextLv and saves it to PlayerPrefs if it is
 * higher than the menu's stored progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scr_pause_menu : MonoBehaviour
{
    public GameObject PauseMenuUI;
    public GameObject PauseMenuUI2;
    public GameObject NextButton;
    public int nextLv;
    public static bool GameIsPaused = false;
    public static bool won = false;
    public static int progress;

    public void PauseGame()
    {
        if (!GameIsPaused)
        {
            Pause();
        }
    }

    public void Resume()
    {
        PauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    void Pause()
    {
        PauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }
    public void Quit()
    {
        PauseMenuUI2.SetActive(true);
    }

    public void QuitYes()
    {
        // LoadScene takes effect after this frame, so the lines after it still run.
        SceneManager.LoadScene("Main");
        Time.timeScale = 1f;
        GameIsPaused = false;
    }
    public void QuitNo()
    {
        PauseMenuUI2.SetActive(false);
    }
    public void Select()
    {
        SceneManager.LoadScene("Main");
        Time.timeScale = 1f;
        scr_main_menu.mode = 1;
        GameIsPaused = false;
    }
    public void Retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }
    public void Next()
    {
        SceneManager.LoadScene(nextLv);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    void Update()
    {
        if (won )
        {
            won = false;
            // Progress only rises. For example, stored progress 5 and nextLv 3 keeps 5 and writes
            // nothing.
            progress = nextLv;
            if (scr_main_menu.progress < progress)
            {
                scr_main_menu.progress = progress;
                PlayerPrefs.SetInt("level", scr_main_menu.progress);
            }
        }
    }
}
