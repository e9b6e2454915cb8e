/*
 * Checks a homework answer: a match marks btn with the correct sprite, disables btn2 and adds one
 * to the shared gsh.options_count, while a mismatch marks btn2 wrong. After three matches the OK
 * button becomes clickable, and ok_btn then hides the canvas and opens the level-complete
 * dialogue.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompareHomeWorkOptions : MonoBehaviour {

    public int value;
    public int selectedValue;
    public Button btn;
    public Button btn2;


    public Sprite correct;
    public Sprite wrong;

    public GameObject Canavs;
    public GameObject ok_button;
    public GameObject homeWorkCanvasTrigger;
    public GameObject next_footpair;

    public void CompareClickedValues()
    {
        if (value == selectedValue)
        {
            Gameplay_Script_Handler.gsh.options_count += 1;
            btn.gameObject.GetComponent<Image>().overrideSprite = correct;
            btn2.transform.GetComponent<Button>().interactable = false;

            if (Gameplay_Script_Handler.gsh.options_count == 3)
            {
                ok_button.transform.GetComponent<Button>().interactable = true;
            }



        }
        else
        {
            btn2.gameObject.GetComponent<Image>().overrideSprite = wrong;
        }

    }

    public void ok_btn()
    {
        // Checks the count again, so the dialogue opens only when options_count is exactly three.
        if (Gameplay_Script_Handler.gsh.options_count == 3)
        {
            Canavs.SetActive(false);
            Gameplay_Script_Handler.gsh.level_complete_dailoug();

        }
    }
}
