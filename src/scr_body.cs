using UnityEngine;
using UnityEngine.SceneManagement;

public class scr_body : MonoBehaviour
{
    bool sound;
    [HideInInspector]
    public GameObject LostMenuUI;
    [HideInInspector]
    public bool faceLeft;
    private void Start()
    {
        Vector3 scale = transform.localScale;
        // faceLeft keeps the positive scale. The facing-right case is the one that gets mirrored.
        scale.x = faceLeft ? Mathf.Abs(scale.x) : Mathf.Abs(scale.x) * -1;
        transform.localScale = scale;
    }
    public void LostMenu()
    {
        LostMenuUI.SetActive(true);
        scr_pause_menu.GameIsPaused = true;
        Time.timeScale = 0f;
        // The sound flag keeps the lose sound from playing again if LostMenu is called more than
        // once.
        if (!sound)
        {
            FindObjectOfType<AudioManager>().Play("lose");
            sound = true;
        }
    }
}
