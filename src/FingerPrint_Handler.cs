/*
 * Simulates a fingerprint scan driven by the strings "Down" and "Up" passed to
 * fingerPrintScanner_State. A press lights the red indicator, shows the green bar and starts two
 * self-restarting coroutines. One animates the scanning text, and the other counts polls in
 * inFingerDetectors until the hold has lasted long enough for checkingFinger to draw a random
 * result. A grant tints the finger, then hides the bar's parent and this object after two seconds;
 * a denial keeps the denied sprite until release. A release resets the counter and flags, hides
 * the indicators and stops both coroutines by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FingerPrint_Handler : MonoBehaviour
{
    public bool fingerPrintDetected;
    public bool inDetection;
    public bool inDelay;
    public int inFingerDetectors;
    public int maxFingerDetectors;

    public GameObject greenBar;
    public GameObject redLight;
    public GameObject accessButton;

    public Image fadedFinger;
    public Sprite redOn;
    public Sprite redOFF;
    public Sprite accessDenied;
    public Sprite accessGranted;

    public Text scanningText;

    public int upperLimit;
    public int lowerLimit;

    /// <summary>
    /// Polls every 0.2 s while the finger is held. The check runs after maxFingerDetectors + 1
    /// polls, e.g. 10 gives eleven waits, about 2.2 s. Both coroutines are started by name, so
    /// releasing stops them; it also clears fingerPrintDetected and inDetection.
    /// </summary>
    IEnumerator delayedFingerCheck( )
    {
        if ( !inDelay )
        {
            inDetection = true;
            yield return new WaitForSeconds ( 0.2f );

            // inDetection is set just before the wait and cleared by a release, so a finger lifted
            // during the wait fails both branches and the chain ends.
            if ( fingerPrintDetected && inDetection && inFingerDetectors < maxFingerDetectors )
            {
                inFingerDetectors++;
                inDetection = false;

                StartCoroutine ( "delayedFingerCheck" );
            }

            else if ( fingerPrintDetected && inDetection && inFingerDetectors == maxFingerDetectors )
            {
                checkingFinger ( );
            }

            else yield return null;
        }
    }

    IEnumerator delayedScanningText( )
    {
        // Cycles every 0.3 s until a release stops it, or checkingFinger shows the access button,
        // which ends the loop on the next pass.
        if ( accessButton.activeSelf == false )
        {
            scanningText.gameObject.SetActive ( true );
            scanningText.text = "SCANNING.";
            yield return new WaitForSeconds ( 0.1f );

            scanningText.text = "SCANNING..";
            yield return new WaitForSeconds ( 0.1f );

            scanningText.text = "SCANNING...";
            yield return new WaitForSeconds ( 0.1f );

            StartCoroutine ( "delayedScanningText" );
        }

        else
        {
            scanningText.gameObject.SetActive ( false );
            yield return null;
        }
    }

    void checkingFinger( )
    {
        accessButton.SetActive ( true );
        greenBar.SetActive ( false );

        // The draw runs from upperLimit inclusive to lowerLimit exclusive and only 1 grants, so
        // values 0 and 3 give a one-in-three chance.
        int randomGrant = Random.Range ( upperLimit , lowerLimit );

        if ( randomGrant == 1 )
        {
            accessButton.GetComponent<Image> ( ).sprite = accessGranted;
            fadedFinger.color = new Color ( 0.3f , 1.0f , 0 , 0.3f ); 
            // This keeps the RGB just set and raises alpha to 1, so the finger ends up fully
            // opaque (0.3, 1, 0).
            fadedFinger.color=new Color(fadedFinger.color.r , fadedFinger.color.g , fadedFinger.color.b , 1);
            fadedFinger.gameObject.GetComponent<Outline> ( ).enabled = true;
            accessGranted_Handler ( );
        }

        else accessButton.GetComponent<Image> ( ).sprite = accessDenied;

        // With the access button now active, hiding the text here matches what delayedScanningText
        // does on its next pass when it stops.
        scanningText.gameObject.SetActive ( false );

    }

    void accessGranted_Handler( )
    {
        StartCoroutine ( delayedAccessButton ( ) );

    }

    IEnumerator delayedAccessButton( )
    {
        yield return new WaitForSeconds ( 2.0f );

        // Hides the green bar's parent first, then this object, which also stops any coroutines
        // still running on it.
        greenBar.transform.parent.gameObject.SetActive ( false );
        gameObject.SetActive ( false );
    }

    public void fingerPrintScanner_State( string temp )
    {
        // Any string other than "Down" or "Up" is ignored.
        if ( temp.Equals ( "Down" ) )
        {
            fingerPrintDetected = true;
            greenBar.SetActive ( true ); 
            redLight.GetComponent<Image> ( ).sprite = redOn;
            // The text animation starts on every press, but the finger check starts only when
            // inDelay is false.
            StartCoroutine ( "delayedScanningText" );

            if ( !inDelay ) StartCoroutine ( "delayedFingerCheck" );
        }

        else if ( temp.Equals ( "Up" ) )
        {
            fingerPrintDetected = false;
            inDetection = false;
            // Resetting the count means the next press must be held for the full number of polls
            // again.
            inFingerDetectors = 0;
            greenBar.SetActive ( false );
            
            redLight.GetComponent<Image> ( ).sprite = redOFF;
            // Hiding the access button lets a denied result be retried with a new press, and lets
            // delayedScanningText keep looping on that press.
            if ( accessButton.activeSelf == true ) accessButton.SetActive ( false );
            
            scanningText.gameObject.SetActive ( false );

            StopCoroutine ( "delayedFingerCheck" );
            StopCoroutine ( "delayedScanningText" );
        }
   }
}
