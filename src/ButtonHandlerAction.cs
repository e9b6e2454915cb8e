/*
 * When an object tagged Player enters this trigger, shows ActionButton and shuts down the
 * on-screen joystick on the shared Gameplay_Script_Handler.gsh by releasing it, setting
 * stopMovement and hiding its parent object.
 */
using UnityEngine;
using System.Collections;

public class ButtonHandlerAction : MonoBehaviour {


    public GameObject ActionButton;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            ActionButton.SetActive(true);
            // Calls OnPointerUp with no event data to release the stick before its parent is
            // hidden.
            Gameplay_Script_Handler.gsh.joystick.OnPointerUp(null);
            Gameplay_Script_Handler.gsh.joystick.stopMovement = true;
            Gameplay_Script_Handler.gsh.joystick.transform.parent.gameObject.SetActive(false);
        }
    }

    IEnumerator delayedFalse()
    {
        yield return new WaitForSeconds(.5f);
        Gameplay_Script_Handler.gsh.joystick.transform.parent.gameObject.SetActive(false);
    }

}
