/*
 * Swaps an Image between on and off sprites, holding each for lightBlinkingDelay seconds, by
 * having the coroutine start itself again after each cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Eye_BlinkEffect_Handler : MonoBehaviour
{
    public Image lightOn_Off;
    public Sprite lightOn_Image;
    public Sprite lightOff_Image;
    public float lightBlinkingDelay;

    public void StartBlinking()
    {
        StartCoroutine(delayedBlinkingEffect());
    }

    IEnumerator delayedBlinkingEffect()
    {
        lightOn_Off.sprite = lightOn_Image;
        yield return new WaitForSeconds(lightBlinkingDelay);

        lightOn_Off.sprite = lightOff_Image;
        yield return new WaitForSeconds(lightBlinkingDelay);

        // Nothing here ends the loop; it runs until the object is deactivated or its coroutines
        // are stopped.
        StartCoroutine(delayedBlinkingEffect());

    }
}
