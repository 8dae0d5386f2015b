/*
 * Positions and rotates the hand sprite around the player and spawns bullets from it. ShootBullet
 * only raises a flag. FixedUpdate then fires on the first physics step where the player's
 * skillShot is 0, choosing a one-, two- or three-bullet pattern from the static
 * PlayerMovement.gunType. Nskill and Sskill fire one special projectile at once. LateUpdate places
 * the hand at the public xUser and yUser and picks its sorting layer from direct.
 */
using UnityEngine;

public class scr_hand : MonoBehaviour
{
    public Rigidbody2D preBullet;
    public float bulletSpeed;

    public Rigidbody2D preNskill;
    public Rigidbody2D preSskill;
    
    [HideInInspector]
    public int direct;

    [HideInInspector]
    public float xUser, yUser;
    private Animator anim;
    private GameObject player;
    private PlayerMovement scr_player;
    private Animator player_anim;

    private SpriteRenderer sr;

    /// <summary>
    /// Pending-shot request; it stays set across physics steps until skillShot is 0.
    /// </summary>
    private bool fire = false;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        player = GameObject.FindWithTag("Player");
        scr_player = player.GetComponent<PlayerMovement>();
        player_anim = player.GetComponent<Animator>();

        sr = GetComponent<SpriteRenderer>();

        // Hides itself at the end of Start, after the references are cached, and stays inactive
        // until something reactivates it.
        gameObject.SetActive(false);
    }
    private void FixedUpdate()
    {
        if(fire && scr_player.skillShot == 0)
        {
            fire = false;
            // Turns the player's direction in degrees into a math angle: direction 0 gives 90°,
            // pointing along +y, and direction 90 gives 0°, along +x.
            var z = (-scr_player.direction + 90) * Mathf.Deg2Rad;
            Vector3 vec = transform.position;
            float spawnDistance = 4f;
            // Spawn point 4 units out along the aim; firePos2 and firePos3 sit 5° to either side
            // on the same circle.
            Vector3 firePos1 = new Vector3(vec.x + Mathf.Cos(z)*spawnDistance, vec.y + Mathf.Sin(z)*spawnDistance, 1);

            Vector3 firePos2 = new Vector3(vec.x + Mathf.Cos(z+5*Mathf.Deg2Rad) * spawnDistance, vec.y + Mathf.Sin(z + 5 * Mathf.Deg2Rad) * spawnDistance, 1);

            Vector3 firePos3 = new Vector3(vec.x + Mathf.Cos(z-5*Mathf.Deg2Rad) * spawnDistance, vec.y + Mathf.Sin(z - 5 * Mathf.Deg2Rad) * spawnDistance, 1);


            FindObjectOfType<AudioManager>().Play("shot1");

            if(PlayerMovement.gunType == 1)
            {
                Rigidbody2D bullet1 = Instantiate(preBullet, firePos1, transform.rotation);
                bullet1.AddForce(new Vector2(Mathf.Cos(z), Mathf.Sin(z)).normalized * bulletSpeed);

            }
            // Two bullets from the side points with the same force direction, so they travel in
            // parallel.
            if (PlayerMovement.gunType == 2)
            {
                Rigidbody2D bullet1 = Instantiate(preBullet, firePos2, transform.rotation);
                Rigidbody2D bullet2 = Instantiate(preBullet, firePos3, transform.rotation);
                bullet1.AddForce(new Vector2(Mathf.Cos(z), Mathf.Sin(z)).normalized * bulletSpeed);
                bullet2.AddForce(new Vector2(Mathf.Cos(z), Mathf.Sin(z)).normalized * bulletSpeed);

            }
            // Three bullets from one point, pushed 10° left, straight ahead and 10° right, forming
            // a fan.
            if (PlayerMovement.gunType == 3)
            {
                Rigidbody2D bullet1 = Instantiate(preBullet, firePos1, transform.rotation);
                Rigidbody2D bullet2 = Instantiate(preBullet, firePos1, transform.rotation);
                Rigidbody2D bullet3 = Instantiate(preBullet, firePos1, transform.rotation);
                bullet1.AddForce(new Vector2(Mathf.Cos(z + 10 * Mathf.Deg2Rad), Mathf.Sin(z + 10 * Mathf.Deg2Rad)).normalized * bulletSpeed);
                bullet2.AddForce(new Vector2(Mathf.Cos(z), Mathf.Sin(z)).normalized * bulletSpeed);
                bullet3.AddForce(new Vector2(Mathf.Cos(z - 10 * Mathf.Deg2Rad), Mathf.Sin(z - 10 * Mathf.Deg2Rad)).normalized * bulletSpeed);

            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Copies the player's facing integer to the hand's animator every frame.
        var dir = player_anim.GetInteger("direction");

        anim.SetInteger("direction", dir);
    }

    private void LateUpdate()
    {
        //Update the position and rotation
        transform.rotation = Quaternion.Euler(0, 0, -scr_player.direction - 180);
        transform.position = new Vector3(xUser, yUser, 1f);

        // For an integer direct the two tests are complementary, so exactly one layer is chosen: 2
        // or more uses "weapons2", and 1 or less uses "weapons".
        if (direct > 1)
        {
            sr.sortingOrder = 0;
            sr.sortingLayerName = "weapons2";
        }
        if (direct < 2)
        {
            sr.sortingOrder = 0;
            sr.sortingLayerName = "weapons";
        }
    }

    public void ShootBullet()
    {
        fire = true;
    }
    
    public void Nskill()
    {
        // Clears any pending normal shot so FixedUpdate does not also fire it.
        fire = false;
        var z = (-scr_player.direction + 90) * Mathf.Deg2Rad;
        Vector3 vec = transform.position;
        float spawnDistance = 4f;
        Vector3 firePos1 = new Vector3(vec.x + Mathf.Cos(z) * spawnDistance, vec.y + Mathf.Sin(z) * spawnDistance, 1);

        FindObjectOfType<AudioManager>().Play("shot1");

        Rigidbody2D bullet1 = Instantiate(preNskill, firePos1, transform.rotation);
        bullet1.AddForce(new Vector2(Mathf.Cos(z), Mathf.Sin(z)).normalized * bulletSpeed);

    }

    public void Sskill()
    {
        fire = false;
        var z = (-scr_player.direction + 90) * Mathf.Deg2Rad;
        Vector3 vec = transform.position;
        float spawnDistance = 4f;
        Vector3 firePos1 = new Vector3(vec.x + Mathf.Cos(z) * spawnDistance, vec.y + Mathf.Sin(z) * spawnDistance, 1);

        FindObjectOfType<AudioManager>().Play("shot1");

        Rigidbody2D bullet1 = Instantiate(preSskill, firePos1, transform.rotation);
        bullet1.AddForce(new Vector2(Mathf.Cos(z), Mathf.Sin(z)).normalized * bulletSpeed);

    }
}
