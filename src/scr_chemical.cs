/*
 * Works out which chemical the three skill-button slots hold, shows its formula, sets the player's
 * gun pattern from it, and shows a description panel while the "Chem" button is held. Each frame,
 * Update multiplies the nonzero type values of the three slots into one code. ChemicalText and
 * Details1 then look that code up in their switch tables, and Details2 clears the panel on
 * release. The single-slot cases use the values 3 to 31, which are all primes, so a product names
 * the set of filled types whichever slot holds which. ChemicalText writes the static
 * PlayerMovement.gunType, which scr_hand reads when it fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class scr_chemical : MonoBehaviour
{
    /// <summary>
    /// Must hold at least three buttons, each with a scr_skill_button; Start reads indexes 0 to 2
    /// without checking.
    /// </summary>
    public GameObject[] skillButton;
    /// <summary>
    /// text gets the formula every frame; text2 gets a description only on the frame the panel
    /// opens.
    /// </summary>
    public Text text, text2;

    /// <summary>
    /// Shown when "Chem" is pressed and hidden when it is released.
    /// </summary>
    public GameObject detailPenal;

    /// <summary>
    /// Cached once in Start so Update does not call GetComponent every frame.
    /// </summary>
    private scr_skill_button scr_sb1, scr_sb2, scr_sb3;

    /// <summary>
    /// Product of the nonzero slot types, rebuilt from 1 at the start of every Update and read by
    /// both lookup methods in that same frame.
    /// </summary>
    private int code;

    // Start is called before the first frame update
    void Start()
    {
        // A missing component, or fewer than three array entries, makes these lookups fail before
        // Update ever runs.
        scr_sb1 = skillButton[0].GetComponent<scr_skill_button>();
        scr_sb2 = skillButton[1].GetComponent<scr_skill_button>();
        scr_sb3 = skillButton[2].GetComponent<scr_skill_button>();
    }

    // Update is called once per frame
    void Update()
    {
        // Starting at 1 means an all-empty hand produces 1, which both switches map to their empty
        // case.
        code = 1;
        // A type of 0 marks an empty slot and is skipped; multiplying by it would make the code 0,
        // which matches no case.
        if (scr_sb1.type != 0)
        {
            // Example: slots with types 3, 0 and 11 give 1 × 3 × 11 = 33, the "H2O" case; the same
            // types in any other slot order give the same product.
            code *= scr_sb1.type;
        }
        if (scr_sb2.type != 0)
        {
            code *= scr_sb2.type;
        }
        if (scr_sb3.type != 0)
        {
            code *= scr_sb3.type;
        }
        // The code must be complete before these lookups run. ChemicalText acts every frame, while
        // Details1 and Details2 act only on the frames the button goes down or up.
        ChemicalText();
        Details1();
        Details2();
    }
    void ChemicalText()
    {
        // Reset to the single-shot pattern first, so any code without a case, and the empty hand,
        // leaves gunType at 1.
        PlayerMovement.gunType = 1;
        // Shown when the product matches no case; for example, two slots of type 3 give 9.
        text.text = "False";
        switch (code)
        {
            // Reached only when every slot type is 0.
            case 1:
                text.text = "Empty";
                break;
            // Cases 3 to 31 are single filled slots and keep gunType at 1.
            case 3:
                text.text = "H";
                break;
            case 5:
                text.text = "C";
                break;
            case 7:
                text.text = "N";
                break;
            case 11:
                text.text = "O";
                break;
            case 13:
                text.text = "S";
                break;
            case 17:
                text.text = "Cl2";
                break;
            case 19:
                text.text = "Na";
                break;
            case 23:
                text.text = "Mg";
                break;
            case 29:
                text.text = "Fe";
                break;
            case 31:
                text.text = "Cu";
                break;
            // Two-slot products set gunType 2; 15 comes from types 3 and 5. Every case below that
            // is a product of two slot types does the same.
            case 15:
                text.text = "CH4"; PlayerMovement.gunType = 2;
                break;
            // 21 is 3 × 7; 33, 39 and 51 pair type 3 with 11, 13 and 17.
            case 21:
                text.text = "NH3"; PlayerMovement.gunType = 2;
                break;
            case 33:
                text.text = "H2O"; PlayerMovement.gunType = 2;
                break;
            case 39:
                text.text = "H2S"; PlayerMovement.gunType = 2;
                break;
            case 51:
                text.text = "HCl"; PlayerMovement.gunType = 2;
                break;
            case 57:
                text.text = "NaH"; PlayerMovement.gunType = 2;
                break;
            case 69:
                text.text = "MgH2"; PlayerMovement.gunType = 2;
                break;
            case 87:
                text.text = "FeH"; PlayerMovement.gunType = 2;
                break;
            case 93:
                text.text = "CuH"; PlayerMovement.gunType = 2;
                break;
            case 35:
                // 35 is 5 × 7; cases pairing type 5 with each larger type follow.
                text.text = "(CN)2"; PlayerMovement.gunType = 2;
                break;
            case 55:
                text.text = "CO2"; PlayerMovement.gunType = 2;
                break;
            case 65:
                text.text = "CS2"; PlayerMovement.gunType = 2;
                break;
            case 85:
                text.text = "CCl4"; PlayerMovement.gunType = 2;
                break;
            case 77:
                text.text = "NO2"; PlayerMovement.gunType = 2;
                break;
            case 91:
                text.text = "S2N2"; PlayerMovement.gunType = 2;
                break;
            case 119:
                text.text = "NCl3"; PlayerMovement.gunType = 2;
                break;
            case 133:
                text.text = "NaN3"; PlayerMovement.gunType = 2;
                break;
            case 161:
                text.text = "Mg3N2"; PlayerMovement.gunType = 2;
                break;
            case 203:
                text.text = "Fe2N"; PlayerMovement.gunType = 2;
                break;
            case 217:
                text.text = "Cu(N3)2"; PlayerMovement.gunType = 2;
                break;
            case 143:
                text.text = "SO2"; PlayerMovement.gunType = 2;
                break;
            case 187:
                text.text = "ClO2"; PlayerMovement.gunType = 2;
                break;
            case 209:
                text.text = "Na2O"; PlayerMovement.gunType = 2;
                break;
            case 253:
                text.text = "MgO"; PlayerMovement.gunType = 2;
                break;
            case 319:
                text.text = "Fe2O3"; PlayerMovement.gunType = 2;
                break;
            case 341:
                text.text = "CuO"; PlayerMovement.gunType = 2;
                break;
            case 221:
                text.text = "SCl2"; PlayerMovement.gunType = 2;
                break;
            case 247:
                text.text = "Na2S"; PlayerMovement.gunType = 2;
                break;
            case 299:
                text.text = "MgS"; PlayerMovement.gunType = 2;
                break;
            case 377:
                text.text = "FeS"; PlayerMovement.gunType = 2;
                break;
            case 323:
                text.text = "NaCl"; PlayerMovement.gunType = 2;
                break;
            case 391:
                text.text = "MgCl2"; PlayerMovement.gunType = 2;
                break;
            // Three-slot products set gunType 3; 105 is 3 × 5 × 7. Checked case by case, every
            // three-type product here sets 3, so for a recognised code gunType equals the number
            // of filled slots.
            case 105:
                text.text = "CH3NH2"; PlayerMovement.gunType = 3;
                break;
            case 165:
                text.text = "CH3OH"; PlayerMovement.gunType = 3;
                break;
            case 255:
                text.text = "CH3Cl"; PlayerMovement.gunType = 3;
                break;
            case 231:
                text.text = "HNO3"; PlayerMovement.gunType = 3;
                break;
            case 357:
                text.text = "NH2Cl"; PlayerMovement.gunType = 3;
                break;
            case 429:
                text.text = "H2SO4"; PlayerMovement.gunType = 3;
                break;
            case 561:
                text.text = "HClO"; PlayerMovement.gunType = 3;
                break;
            case 627:
                text.text = "NaOH"; PlayerMovement.gunType = 3;
                break;
            case 759:
                text.text = "Mg(OH)2"; PlayerMovement.gunType = 3;
                break;
            case 957:
                text.text = "Fe(OH)2"; PlayerMovement.gunType = 3;
                break;
            // 1023 is 3 × 11 × 31, the largest product here that includes type 3.
            case 1023:
                text.text = "Cu(OH)2"; PlayerMovement.gunType = 3;
                break;
            // 403 is 13 × 31, a two-type product listed among the three-type cases. Case order in
            // a switch does not change which case matches, so it still sets 2.
            case 403:
                text.text = "CuS"; PlayerMovement.gunType = 2;
                break;
            case 493:
                text.text = "FeCl2"; PlayerMovement.gunType = 2;
                break;
            case 527:
                text.text = "CuCl"; PlayerMovement.gunType = 2;
                break;
            // 455 is 5 × 7 × 13, which returns to three-type products with gunType 3.
            case 455:
                text.text = "(SCN)2"; PlayerMovement.gunType = 3;
                break;
            case 595:
                text.text = "NCCl"; PlayerMovement.gunType = 3;
                break;
            case 665:
                text.text = "NaCN"; PlayerMovement.gunType = 3;
                break;
            case 805:
                text.text = "Mg(CN)2"; PlayerMovement.gunType = 3;
                break;
            case 1015:
                text.text = "Fe(CN)3"; PlayerMovement.gunType = 3;
                break;
            case 1085:
                text.text = "CuCN"; PlayerMovement.gunType = 3;
                break;
            case 715:
                text.text = "OCS"; PlayerMovement.gunType = 3;
                break;
            case 935:
                text.text = "COCl2"; PlayerMovement.gunType = 3;
                break;
            case 1045:
                text.text = "Na2CO3"; PlayerMovement.gunType = 3;
                break;
            case 1265:
                text.text = "MgCO3"; PlayerMovement.gunType = 3;
                break;
            case 1595:
                text.text = "FeCO3"; PlayerMovement.gunType = 3;
                break;
            case 1705:
                text.text = "CuCO3"; PlayerMovement.gunType = 3;
                break;
            // 1309 is 7 × 11 × 17.
            case 1309:
                text.text = "ClNO3"; PlayerMovement.gunType = 3;
                break;
            case 1463:
                text.text = "NaNO3"; PlayerMovement.gunType = 3;
                break;
            case 1771:
                text.text = "MgNO3"; PlayerMovement.gunType = 3;
                break;
            case 2233:
                text.text = "Fe(NO)3"; PlayerMovement.gunType = 3;
                break;
            case 2387:
                text.text = "Cu(NO)3"; PlayerMovement.gunType = 3;
                break;
            case 1547:
                text.text = "S3N3Cl3"; PlayerMovement.gunType = 3;
                break;
            case 2431:
                text.text = "SO2Cl2"; PlayerMovement.gunType = 3;
                break;
            case 2717:
                text.text = "Na2SO4"; PlayerMovement.gunType = 3;
                break;
            // 3289 is 11 × 13 × 23.
            case 3289:
                text.text = "MgSO4"; PlayerMovement.gunType = 3;
                break;
            case 4147:
                text.text = "FeSO4"; PlayerMovement.gunType = 3;
                break;
            case 4433:
                text.text = "CuSO4"; PlayerMovement.gunType = 3;
                break;
            case 3553:
                text.text = "NaClO"; PlayerMovement.gunType = 3;
                break;
            case 4301:
                text.text = "Mg(ClO)2"; PlayerMovement.gunType = 3;
                break;
            // 5423 is 11 × 17 × 29; the largest code handled, 5797, is 11 × 17 × 31.
            case 5423:
                text.text = "Fe(ClO)2"; PlayerMovement.gunType = 3;
                break;
            case 5797:
                text.text = "CuClO"; PlayerMovement.gunType = 3;
                break;

        }
    }
    /// <summary>
    /// Fills the description panel from code only on the one frame "Chem" goes down. The text
    /// therefore stays fixed for the whole press, even if the slots change while the button is
    /// held.
    /// </summary>
    void Details1()
    {
        if (CrossPlatformInputManager.GetButtonDown("Chem"))
        {
            // The panel is shown before the lookup, so every press shows something, even for a
            // code with no case.
            detailPenal.SetActive(true);
            // Default for codes with no case; it matches ChemicalText's "False" result.
            text2.text = "This is not a possible chemical combination";
            // Keyed by the same code values as ChemicalText, so each formula shown in text has a
            // description here.
            switch (code)
            {
                // 1 again means all three slot types are 0.
                case 1:
                    text2.text = "No chemical collected yet";
                    break;
                case 3:
                    text2.text = "It is a gas in room temperaturet. It is the lightest element and can be used as fuels.";
                    break;
                case 5:
                    text2.text = "Pure carbon exists as graphite and diamond. Graphite is balck and diamond is colorless. It is common in energy source.";
                    break;
                case 7:
                    text2.text = "It forms about 78% of atmoshpere. Protein, DNA and chemical fertilizing are formed by nitrogen.";
                    break;
                case 11:
                    text2.text = "It forms about 20.8% of atmoshpere. We need it to breath to sustain our lives.";
                    break;
                case 13:
                    text2.text = "It is yellow solid. It is used in matches and insecticides.";
                    break;
                case 17:
                    text2.text = "It is greenish gas. It is used to make bleach. It is very toxic.";
                    break;
                case 19:
                    text2.text = "It is reactive gray metal solid. It explodes when it is throwed into water.";
                    break;
                case 23:
                    text2.text = "It is gray metal solid. It burns with bright white light.";
                    break;
                case 29:
                    text2.text = "It is gray metal solid. It is widely used to make tools and eletronic devices.";
                    break;
                case 31:
                    text2.text = "It is red-orange metal solid. It is used to make wires.";
                    break;
                // From here the cases follow the same two-type and then three-type products as
                // ChemicalText, such as 15 for types 3 and 5.
                case 15:
                    text2.text = "It is greenhouse gases. It is a clean energy source."; 
                    break;
                case 21:
                    text2.text = "It is known as ammonia. It is gas with strong pungent odour. It is used to synthesis chemical fertilizing.";
                    break;
                case 33:
                    text2.text = "It is known as water. We need it to breath to sustain our lives. Our bodies have  50 to 75% wtaer.";
                    break;
                case 39:
                    text2.text = "It is a colorless gas with the characteristic foul odor of rotten eggs.It is very poisonous, corrosive, and flammable";
                    break;
                case 51:
                    text2.text = "It is gas and can be dissolved in water. It is a strong acid.";
                    break;
                case 57:
                    text2.text = "It is colorless soild. It is strong base. It is highly corrosive.";
                    break;
                case 69:
                    text2.text = "It is white crystals solid. It is srong base.";
                    break;
                case 87:
                    text2.text = "It is solid. It is both thermodynamically and kinetically unstable.";
                    break;
                case 93:
                    text2.text = " It is odorless and red crystal solid.   It dissolves in polar compounds";
                    break;
                case 35:
                    text2.text = "It is a colorless, toxic gas with a pungent odor. It is highly toxic.";
                    break;
                case 55:
                    text2.text = "It is colorless gas. It is produced by combustion of wood or fossil fuel. It is slightly acidic.";
                    break;
                case 65:
                    text2.text = "It is colorless volatile liquid. It is used frequently as solvent. It is very toxic.";
                    break;
                case 85:
                    text2.text = "It is colourless liquid with sweet odour. It is used in fire extinguishers and as a cleaning agent. It is toxic.";
                    break;
                case 77:
                    text2.text = "It is brown gas. It is air pollutant. It is toxic and irritating.";
                    break;
                case 91:
                    text2.text = "It is colourless crystals. It expoldes in above 30°C or under shock.";
                    break;
                case 119:
                    text2.text = "It is yellow oily liquid. It is explosive.";
                    break;
                case 133:
                    text2.text = "It is colorless-to-white solid. It is used to kill bacteria. It is highly toxic.";
                    break;
                case 161:
                    text2.text = "It is greenish yellow powder.";
                    break;
                case 203:
                    text2.text = "It is a gray powder. ";
                    break;
                case 217:
                    text2.text = "It is a brown crystal. It is explosive and very toxic.";
                    break;
                case 143:
                    text2.text = "It is colorless pungent gas. It is air pollutant produced when burning fossil fuels. It is corrosive."; 
                    break;
                case 187:
                    text2.text = "It is reddish yllow gas. It is used in bleach. It is corrosive.";
                    break;
                case 209:
                    text2.text = "It is white solid. It is used to make glass. It is strong alkali."; 
                    break;
                case 253:
                    text2.text = "It is white powder. It is used as  food additives and insulator in electrical cable.";
                    break;
                case 319:
                    text2.text = "It is  reddish brown solid. It is used to make drugs and pigment.";
                    break;
                case 341:
                    text2.text = "It is black brown powder. It is found in mines. It is used to make copper.";
                    break;
                case 221:
                    text2.text = "It is red pungent liquid. It is used in organic synthesis. It is corrosive.";
                    break;
                case 247:
                    text2.text = "It is colourless gas with rotten eggs smell. It is used to make paper. It is corrosive.";
                    break;
                case 299:
                    text2.text = "It is white crystal solid.";
                    break;
                case 377:
                    text2.text = "It is gray powder.";
                    break;
                case 323:
                    text2.text = "It is known as common salt. It is white crystal solid. it is commonly used as food preservative.";
                    break;
                case 391:
                    text2.text = "It is white crystal solid. It is used to remove ice and produce medicine.";
                    break;
                // 105, which is 3 × 5 × 7, starts the three-type descriptions.
                case 105:
                    text2.text = "It is a colorless organic gas.";
                    break;
                case 165:
                    text2.text = "It is colorless liquid. It is a type of alocohol. It is a light, volatile, colorless, flammable liquid.";
                    break;
                case 255:
                    text2.text = "It is colorless gas. It can destroy ozone layer. It is toxic and flammable.";
                    break;
                case 231:
                    text2.text = "It is colorless liquid. It is strong acid. It is very corrosive.";
                    break;
                case 357:
                    text2.text = "It is colorless gas. It is used for water treatment";
                    break;
                // 403, 493 and 527 are two-type products listed between three-type cases; their
                // position does not affect the switch.
                case 403:
                    text2.text = "It is a moderate conductor of electricity.";
                    break;
                case 493:
                    text2.text = "It is pale green solid when it is wet.";
                    break;
                case 527:
                    text2.text = "It is white powder. It is very toxic.";
                    break;
                case 429:
                    text2.text = "It is colorless liquid. It is stong acid. It is very corrosive.";
                    break;
                case 561:
                    text2.text = "It is colorless aqueous solution. It is used in baby products.";
                    break;
                case 627:
                    text2.text = "It is white crystal solid. It is strong alkali. It is used to produce paper and soaps.";
                    break;
                case 759:
                    text2.text = "It is white crystal solid. It is used as food additive. It is found in mines.";
                    break;
                case 957:
                    text2.text = "It is green solid. It is formed in rusting.";
                    break;
                case 1023:
                    text2.text = "It is blue solid. It is used to make product to control root growth in potted plants.";
                    break;
                case 455:
                    text2.text = "It is gas, It is explosive at above 20 °C";
                    break;
                case 595:
                    text2.text = "It is colorless gas. It is highly toxic.";
                    break;
                case 665:
                    text2.text = "It is white solid. It is highly toxic.";
                    break;
                case 805:
                    text2.text = "It is highly toxic.";
                    break;
                case 1015:
                    text2.text = "It is highly toxic.";
                    break;
                case 1085:
                    text2.text = "It is pale yellow powder. It is highly toxic.";
                    break;
                case 715:
                    text2.text = "It is colorless gas. It is highly toxic and very flammable";
                    break;
                case 935:
                    text2.text = "It is colorless gas. It is highly toxic.";
                    break;
                case 1045:
                    text2.text = "It is known as soda. It is white solid. It is used for food additive, cooking and glass production.";
                    break;
                case 1265:
                    text2.text = "It is white solid. It is used to make fire extinguisher and toothpaste.";
                    break;
                case 1595:
                    text2.text = "It is solid. It may be yellow to dark brown or black. It is founded in mines.";
                    break;
                case 1705:
                    text2.text = "It is green solid when it is wet. It is used to extract copper.";
                    break;
                case 1309:
                    text2.text = "It is a important gas in the atmosphere";
                    break;
                case 1463:
                    text2.text = "It is white powder. It can cause cancer. It is used to make glass";
                    break;
                case 1771:
                    text2.text = "It is white crystal solid. It can absorb water. It is found in mines";
                    break;
                case 2233:
                    text2.text = "It is pale violet crystal. It is used to carve silver and silver alloys";
                    break;
                case 2387:
                    text2.text = "It is blue crystal. It is very irritating.";
                    break;
                case 1547:
                    text2.text = "It is white solid";
                    break;
                case 2431:
                    text2.text = "It is colorless pungent liquid. It is used to treat wool. It is very toxic.";
                    break;
                case 2717:
                    text2.text = "It is white crystal solid. It is used to dilute food color and dry chemicals.";
                    break;
                case 3289:
                    text2.text = "It is white crystal solid. It is used to make beer, tofu and dry chemicals.";
                    break;
                case 4147:
                    text2.text = "It is white powder when it is dry. It is used for iron deficiency patient. It is found in rust.";
                    break;
                case 4433:
                    text2.text = "It is blue crystal when it is wet. It is used for dyeing. It is quite toxic.";
                    break;
                case 3553:
                    text2.text = "It is greenish-yellow solid with sweet smell. It is used for bleaching and cleaning. It is corrosive.";
                    break;
                case 4301:
                    text2.text = "It is formed by magnesium and hypochlorite ions";
                    break;
                case 5423:
                    text2.text = "It is formed by iron and hypochlorite ions";
                    break;
                // 5797 is the largest product that any case handles.
                case 5797:
                    text2.text = "It is formed by coper and hypochlorite ions";
                    break;

            }
        }
    }
    /// <summary>
    /// Closes the panel on the frame "Chem" is released, and empties text2 so no stale description
    /// is left while the panel is hidden.
    /// </summary>
    void Details2()
    {
        if (CrossPlatformInputManager.GetButtonUp("Chem"))
        {
            // Pairs with SetActive(true) in Details1. If press and release land on the same frame,
            // Update runs Details1 before Details2, so the panel ends that frame hidden.
            detailPenal.SetActive(false);
            text2.text = "";
        }
    }
}
