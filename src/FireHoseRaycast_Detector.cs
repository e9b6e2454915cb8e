/*
 * Each frame, casts a ray forward from this object up to rayDistance and, while it hits an object
 * tagged Fire, drains the shared fire slider on Gameplay_Script_Handler.gsh. When the slider
 * reaches zero it is hidden, and on level 2 the level-complete sequence starts.
 */
using UnityEngine;
using System.Collections;

public class FireHoseRaycast_Detector : MonoBehaviour {


    public float rayDistance;

    void LateUpdate()
    {
        RaycastHit hit;
        Vector3 fwd = transform.TransformDirection(Vector3.forward);

        if (Physics.Raycast(transform.position, fwd, out hit, rayDistance))
        {
            Debug.Log(hit.collider.name);
            if (hit.collider.CompareTag("Fire"))
            {
                // Drains a fixed amount per frame, so a full value of 1 takes 1000 frames of hits.
                Gameplay_Script_Handler.gsh.fireSlider.value -= 0.001f;

                if (Gameplay_Script_Handler.gsh.fireSlider.value == 0f)
                {
                    Gameplay_Script_Handler.gsh.fireSlider.gameObject.SetActive(false);

                    if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 2)
                    {
                        StartCoroutine(delayedLevelComplete());
                    }


                }
            }
        }

        Debug.DrawRay(transform.position, fwd * rayDistance, Color.red);
    }

    /// <summary>
    /// Hides the controls and water spray at once, then waits two seconds before showing the
    /// dialogue.
    /// </summary>
    IEnumerator delayedLevelComplete()
    {
        Gameplay_Script_Handler.gsh.hideAllControls();
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();

        Gameplay_Script_Handler.gsh.sprayWater.SetActive(false);

        yield return new WaitForSeconds(2f);
        

        Gameplay_Script_Handler.gsh.level_complete_dailoug();
    }
}
