/*
 * Room encounter. The player touching it sets phase 1 and activates the entrance doors. Each frame
 * it activates spawners whose wave matches the phase, and it advances the phase once no Enemy or
 * Spawner tagged objects remain. Past the last wave it deactivates the exit doors, adds 2 hp,
 * shows a heal effect and removes itself.
 */
using UnityEngine;

public class scr_spawner : MonoBehaviour
{
    public int waves;
    public GameObject effector;
    public GameObject[] entranceDoors;
    public GameObject[] exitDoors;
    public GameObject[] pre_enemy;
    private int phase;

    // Update is called once per frame
    void Update()
    {
        foreach (GameObject item in pre_enemy)
        {
            // The null check skips spawners that have already been destroyed. While phase is 0,
            // spawners with wave 0 are activated too.
            if (item && item.GetComponent<scr_spawner2>().wave == phase) 
            {
                item.SetActive(true);
            } 
        }

        if (phase > waves) 
        {
            foreach (GameObject item in exitDoors)
            {
                item.SetActive(false);
            }
            PlayerMovement.hp += 2;
            GameObject effect = Instantiate(effector, transform.position, Quaternion.identity);
            effect.GetComponent<scr_effector>().type = 2;
            effect.transform.localScale = Vector3.one * 3;
            FindObjectOfType<AudioManager>().Play("heal");
            Destroy(gameObject);
        }

        // With waves set to 2, phase goes 1, 2, 3 as each wave is cleared, and reaching 3 opens
        // the exits.
        if (GameObject.FindGameObjectsWithTag("Enemy").Length + GameObject.FindGameObjectsWithTag("Spawner").Length == 0 && phase > 0)
        {
            phase += 1;
        }
    }

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.gameObject.CompareTag("Player") && phase == 0) 
        {
            phase = 1;
            foreach (GameObject item in entranceDoors)
            {
                item.SetActive(true);
            }
        }
    }
}
