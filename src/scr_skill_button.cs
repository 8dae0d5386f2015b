using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.Audio;

/// <summary>
/// One instance per slot, with skillNum 1 to 3. A type of 0 means the slot is empty. Each ability
/// type always uses the same index into icon and into PlayerMovement.cd, so 3 uses 0 and 31 uses 9.
/// </summary>
public class scr_skill_button : MonoBehaviour
{
    Image image;
    public GameObject drainButton;
    private scr_drain scr_db;
    private GameObject player;
    public GameObject[] skillButton;
    private PlayerMovement scr_player;
    private scr_skill_button scr_sb1;
    private scr_skill_button scr_sb2;
    private scr_skill_button scr_sb3;
    public int skillNum;
    public Text text;
    float cd = 0f;

    public Joystick joystick;
    public Rigidbody2D player_rb2d;

    int hskill_mode = 0;
    public GameObject hskill;
    public GameObject oskill;
    public GameObject clskill;

    public Image sr;
    public Sprite[] icon;

    [HideInInspector]
    public int type;
    /// <summary>
    /// This is static, so one Trash press arms every slot. The next Skill press on any slot empties
    /// that slot and disarms all of them.
    /// </summary>
    public static bool ditch;

    void Start()
    {
        image = GetComponent<Image>();
        scr_db = drainButton.GetComponent<scr_drain>();
        player = GameObject.FindWithTag("Player");
        scr_player = player.GetComponent<PlayerMovement>();
        scr_sb1 = skillButton[0].GetComponent<scr_skill_button>();
        scr_sb2 = skillButton[1].GetComponent<scr_skill_button>();
        scr_sb3 = skillButton[2].GetComponent<scr_skill_button>();
    }

    // Update is called once per frame
    void Update()
    {
        //taking the ability from the drain button into an empty skill button
        if (CrossPlatformInputManager.GetButtonDown("Drain") && scr_pause_menu.GameIsPaused == false && PlayerMovement.state < 1 && scr_db.type < 99)
        {   
            // Any Drain press cancels a pending ditch for all slots.
            ditch = false;
            switch (skillNum)
            {   //skill num 1
                case 1:
                    // Slots fill in order: slot 2 needs slot 1 filled, and slot 3 needs slots 1
                    // and 2 filled. The duplicate checks also mean only one slot takes the ability
                    // in a frame, whatever order the slots update in.
                    if (type < 1 && scr_sb2.type != scr_db.type && scr_sb3.type != scr_db.type)
                    {
                        type = scr_db.type;
                        FindObjectOfType<AudioManager>().Play("absorb");
                    }
                    break;
                //skill num 2
                case 2:
                    if (type < 1 && scr_sb1.type > 0 && scr_sb1.type != scr_db.type && scr_sb3.type != scr_db.type)
                    {
                        type = scr_db.type;
                        FindObjectOfType<AudioManager>().Play("absorb");
                    }
                    break;
                //skill num 3
                case 3:
                    if (type < 1 && scr_sb1.type > 0 && scr_sb2.type > 0 && scr_sb1.type != scr_db.type && scr_sb2.type != scr_db.type)
                    {
                        type = scr_db.type;
                        FindObjectOfType<AudioManager>().Play("absorb");
                    }
                    break;
            }
        }
        //calling the function/method of ditching an ability
        if (CrossPlatformInputManager.GetButtonDown("Trash") && scr_pause_menu.GameIsPaused == false)
        {
            ditch = true;
        }
        //ditching a particular ability
        if (CrossPlatformInputManager.GetButtonDown("Skill1") && skillNum == 1 && ditch == true && scr_pause_menu.GameIsPaused == false)
        {
            // This runs before the fire checks below. The fire check still passes in the same
            // frame because ditch is now false, but type is already 0, so nothing fires.
            DitchAbility();
        }
        if (CrossPlatformInputManager.GetButtonDown("Skill2") && skillNum == 2 && ditch == true && scr_pause_menu.GameIsPaused == false)
        {
            DitchAbility();
        }
        if (CrossPlatformInputManager.GetButtonDown("Skill3") && skillNum == 3 && ditch == true && scr_pause_menu.GameIsPaused == false)
        {
            DitchAbility();
        }
        //button colour setting depending on the "type of ability"
        sr.enabled = true;
        switch (type)
        {   
            //when there is no ability in the button = off
            case 0:
                image.color = Color.gray;
                sr.enabled = false;
                break;
            //when we got shooter(where i got this type is on the buy list after buying the ability)   
            case 3:
                image.color = Color.blue;
                // icon needs at least 10 sprites, one per ability type in this order.
                sr.sprite = icon[0];
                break;
            //when we got shield
            case 5:
                image.color = Color.black;
                sr.sprite = icon[1];
                break;
            //OLD spirit blast ability
            case 7:
                image.color = Color.cyan;
                sr.sprite = icon[2];
                break;
            //HEAL
            case 11:
                image.color = Color.white;
                sr.sprite = icon[3];
                break;
            //OLD melee
            case 13:
                image.color = Color.red;
                sr.sprite = icon[4];
                break;
            //OLD bomb ability
            case 17:
                image.color = Color.green;
                sr.sprite = icon[5];
                break;
            //singularity melee
            case 19:
                image.color = Color.yellow;
                sr.sprite = icon[6];
                break;
            //coin melee
            case 23:
                image.color = Color.white;
                sr.sprite = icon[7];
                break;
            //ski melee
            case 29:
                image.color = new Color32(254, 161, 0, 255);
                sr.sprite = icon[8];
                break;
            //shield melee
            case 31:
                image.color = new Color32(13, 152, 186, 255);
                sr.sprite = icon[9];
                break;
        }
        /// calling the function/method of doing the ability if pressing the key for the ability button
        if (CrossPlatformInputManager.GetButtonDown("Skill1") && skillNum == 1 && ditch == false && scr_pause_menu.GameIsPaused == false)
        {
            Abilities();
        }   
        //same as above
        if (CrossPlatformInputManager.GetButtonDown("Skill2") && skillNum == 2 && ditch == false && scr_pause_menu.GameIsPaused == false)
        {
            Abilities();
        }
        //same as above
        if (CrossPlatformInputManager.GetButtonDown("Skill3") && skillNum == 3 && ditch == false && scr_pause_menu.GameIsPaused == false)
        {
            Abilities();
        }
        //the UI for the timer of the cooldown of the ability
        if (type == 3)
        {
            cd = PlayerMovement.cd[0];
        }   
        if (type == 5)
        {
            cd = PlayerMovement.cd[1];
        }
        if (type == 7)
        {
            cd = PlayerMovement.cd[2];
        }
        if (type == 11)
        {
            cd = PlayerMovement.cd[3];
        }
        if (type == 13)
        {
            cd = PlayerMovement.cd[4];
        }
        if (type == 17)
        {
            cd = PlayerMovement.cd[5];
        }
        if (type == 19)
        {
            cd = PlayerMovement.cd[6];
        }
        if (type == 23)
        {
            cd = PlayerMovement.cd[7];
        }
        if (type == 29)
        {
            cd = PlayerMovement.cd[8];
        }
        if (type == 31)
        {
            cd = PlayerMovement.cd[9];
        }
        //stopping the UI timer when the ability is off
        if (type < 1)
        {
            // cd only changes when a type matches, so without this an emptied slot would keep
            // showing the old timer.
            cd = 0f;
        }
        //calling the cd timer function and using the value from cd values
        if (cd > 0f)
        {
            // The value is rounded up, so 0.3 seconds left shows "1". The text clears only at 0 or
            // below.
            text.text = "" + Mathf.Ceil(cd);
            // The shield slot is black, so its timer is drawn in white.
            if (type == 5)
            {
                text.color = Color.white;
            }
            else
            {
                text.color = Color.black;
            }
        }
        else
        {
            text.text = "";
        }
        //runs this function/method to give the player "the blue after image after using the dash"
        Hskill();
    }
    //ditching the ability function/method
    void DitchAbility()
    {
        type = 0;
        ditch = false;
    }
    //doing the ability function/method
    void Abilities()
    {   //shooter
        // Each ability fires only when its cooldown is at or below 0 and state is 0. Firing resets
        // the cooldown to its max.
        if (type == 3 && PlayerMovement.cd[0] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.state = 1;
            PlayerMovement.cd[0] = PlayerMovement.max_cd[0];
            // direction is in degrees. Sin gives x and cos gives y, so 0 points up and 90 gives
            // (1, 0), pointing right.
            float skillAngle = scr_player.direction * Mathf.Deg2Rad;
            Vector2 facing = new Vector2(Mathf.Sin(skillAngle), Mathf.Cos(skillAngle));
            // The speed depends on frame time: at a deltaTime of 0.02 this is 150 units per
            // second.
            player_rb2d.velocity = facing.normalized * 7500f * Time.deltaTime;
            // This makes Hskill spawn a blue afterimage every frame until PlayerNeutral clears it
            // after 0.1 seconds.
            hskill_mode = 1;
            Invoke("PlayerNeutral", 0.1f);
        }
        //sield
        if (type == 5 && PlayerMovement.cd[1] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.cd[1] = PlayerMovement.max_cd[1];
            GameObject shieldEffect = Instantiate(oskill, player.transform.position, Quaternion.identity);
            shieldEffect.GetComponent<scr_effector>().type = 3;
            scr_player.shield = true;
            // The shield flag and its effect both end after 2 seconds.
            Invoke("Cskill", 2f);
            Destroy(shieldEffect, 2f);
        }
        //ugly bird birg
        if (type == 7 && PlayerMovement.cd[2] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.state = 1;
            PlayerMovement.cd[2] = PlayerMovement.max_cd[2];
            scr_player.skillShot = 1;
            Invoke("EndSkillShot", 0.4f);
            scr_player.Nskill();
        }
        //heal
        if (type == 11 && PlayerMovement.cd[3] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.cd[3] = PlayerMovement.max_cd[3];
            // Heal adds 2 hp.
            PlayerMovement.hp += 2;
            GameObject healEffect = Instantiate(oskill, player.transform.position, Quaternion.identity);
            healEffect.GetComponent<scr_effector>().type = 2;
            healEffect.transform.localScale = Vector3.one * 3;
            FindObjectOfType<AudioManager>().Play("heal");
        }
        //placeing the gun down
        if (type == 13 && PlayerMovement.cd[4] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.state = 1;
            PlayerMovement.cd[4] = PlayerMovement.max_cd[4];
            scr_player.skillShot = 1;
            Invoke("EndSkillShot", 0.4f);
            scr_player.Sskill();
        }
        //blade
        if (type == 17  && PlayerMovement.cd[5] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.cd[5] = PlayerMovement.max_cd[5];
            Instantiate(clskill, player.transform.position, Quaternion.identity);
        }
        //singularity
        if (type == 19 && PlayerMovement.cd[6] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.state = 1;
            PlayerMovement.cd[6] = PlayerMovement.max_cd[6];
            // All four melee abilities share this path and differ only in the MeleeStart argument,
            // 1 to 4.
            scr_player.skill = gameObject;
            scr_player.MeleeStart(1);
            scr_player.strike = true;
            PlayerMovement.state = 1;
            scr_melee.hitting = true;
        }
        //coin
        if (type == 23 && PlayerMovement.cd[7] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.state = 1;
            PlayerMovement.cd[7] = PlayerMovement.max_cd[7];
            scr_player.skill = gameObject;
            scr_player.MeleeStart(2);
            scr_player.strike = true;
            PlayerMovement.state = 1;
            scr_melee.hitting = true;
        }
        //ski
        if (type == 29 && PlayerMovement.cd[8] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.state = 1;
            PlayerMovement.cd[8] = PlayerMovement.max_cd[8];
            scr_player.skill = gameObject;
            scr_player.MeleeStart(3);
            scr_player.strike = true;
            PlayerMovement.state = 1;
            scr_melee.hitting = true;
        }
        //shield melee
        if (type == 31 && PlayerMovement.cd[9] <= 0f && PlayerMovement.state == 0)
        {
            PlayerMovement.state = 1;
            PlayerMovement.cd[9] = PlayerMovement.max_cd[9];
            scr_player.skill = gameObject;
            scr_player.MeleeStart(4);
            scr_player.strike = true;
            PlayerMovement.state = 1;
            scr_melee.hitting = true;
        }
    }
    //call out when the move back from "buttons skill functions"
    public void PlayerNeutral()
    {   
        // The afterimages always stop. The player only returns to neutral from state 0 or 1, so a
        // state of 2 or more set in the meantime is kept.
        hskill_mode = 0;
        if(PlayerMovement.state < 2)
        {
            PlayerMovement.state = 0;
            scr_player.skillShot = 0;
        }
    }
    void EndSkillShot()
    {
        scr_player.skillShot = 2;
    }
    //dash blu after image
    void Hskill()
    {   
        // While hskill_mode is above 0, this spawns one afterimage copying the player's current
        // sprite and scale every frame. Only value 1 tints it blue.
        if(hskill_mode > 0)
        {   
            SpriteRenderer psr = player.GetComponent<SpriteRenderer>();
            GameObject hs = Instantiate(hskill, player.transform.position, Quaternion.identity);
            SpriteRenderer hsr = hs.GetComponent<SpriteRenderer>();
            hsr.sprite = psr.sprite;
            hs.transform.localScale = player.transform.localScale;
            if (hskill_mode == 1)
            {
                hsr.color = Color.blue;
            }
        }
    }
    //calling out when the shied goes off
    void Cskill()
    {
        scr_player.shield = false;
    }
    //dashing function
    public void Dash()
    {
        PlayerMovement.state = 1;
        float skillAngle = scr_player.direction * Mathf.Deg2Rad;
        Vector2 facing = new Vector2(Mathf.Sin(skillAngle), Mathf.Cos(skillAngle));
        // At a deltaTime of 0.02 this is 60 units per second. The value 2 set below is cleared
        // only by PlayerNeutral.
        player_rb2d.velocity = facing.normalized * 3000f * Time.deltaTime;
        hskill_mode = 2;
    }
}
