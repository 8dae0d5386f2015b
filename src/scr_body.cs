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
        // The lose sound plays only once, and only while state is below 3.
        if (!sound && PlayerMovement.state < 3)
        {
            FindObjectOfType<AudioManager>().Play("lose");
            sound = true;
        }
    }
}
