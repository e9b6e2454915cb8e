/*
 * Runs a timed eye scan that ends in a random grant or denial. startScanner hides the scan button,
 * starts the blinker and shows the bar and look-at objects. delayedEyeConfirm then shows the
 * scanning eye for six seconds and draws a number. A grant shows the granted sprite and
 * deactivates this object two seconds later; a denial shows the denied sprite and brings the scan
 * button back after two seconds so the scan can be retried.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EyeScanner_Handler : MonoBehaviour
{
    public GameObject scannerButton;
    public GameObject scannerBar;
    public GameObject scanBlinker;
    public GameObject scannerLookAt;
    public GameObject scanningEye;
    public GameObject accessType;
    public int randomAccessUpperLimit;
    public int randmoAccessLowerLimit;
    public Sprite accessGranted;
    public Sprite accessDenied;

    public void startScanner()
    {
        scannerButton.SetActive(false);
        scanBlinker.SetActive(true);

        scanBlinker.GetComponent<Eye_BlinkEffect_Handler>().StartBlinking();

        scannerBar.SetActive(true);
        scannerLookAt.SetActive(true);

        StartCoroutine(delayedEyeConfirm());
    }

    IEnumerator delayedEyeConfirm( )
    {
     scanningEye.SetActive(true);
     yield return new WaitForSeconds(6.0f);
     scanningEye.SetActive(false);
     accessType.SetActive(true);
     // Unity's integer Random.Range includes its first argument and excludes its second, so with
     // fields 0 and 4 the draw is 0 to 3 and only 0 or 1 grants.
     int randomEyeScanner = Random.Range(randomAccessUpperLimit , randmoAccessLowerLimit);

     if(randomEyeScanner < 2)
     {
         accessType.GetComponent<Image>().sprite = accessGranted;
         // Deactivating the blinker also stops its endless blinking coroutine.
         scanBlinker.SetActive(false);
         scannerLookAt.SetActive(false);
         accessApproved();
     }
     
     else
     {
         scanBlinker.SetActive(false);
        scannerLookAt.SetActive(false);
       accessType.GetComponent<Image>().sprite = accessDenied;
       StartCoroutine(delayedDenied( ));
     }
    }

    IEnumerator delayedDenied( )
    {
        yield return new WaitForSeconds(2.0f);
        accessType.SetActive(false);
        scannerButton.SetActive(true);
    }
    
    void accessApproved( )
    {
        StartCoroutine(DoneDonaDone( ));
    }
    
    IEnumerator DoneDonaDone()
    {
        yield return new WaitForSeconds(2.0f);
        gameObject.SetActive(false);
    }
}
