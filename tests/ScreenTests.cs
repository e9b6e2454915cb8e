/*
 * Drives the mission scene through level 3's keypad, action and finger triggers, level 2's hose
 * and quiz, and level 7's eye scanner, asserting what each screen shows, plays and unlocks. Timed
 * checks usually bracket an event with a wait just before it and one just after, so each assertion
 * pins a window of about 0.1 s or less. Where a test needs a fixed outcome it overwrites the
 * handler's public limit fields right after the screen opens and before the scan starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : MissionTest
{
    /// <summary>
    /// Level 3 opens the keypad through its trigger; the returned component is where tests read the
    /// code, hints and fake codes back from.
    /// </summary>
    static KeyCodePress OpenKeypad()
    {
        Start(3, "enter KeypadTrigger", "wait 0.02");
        return Part<KeyCodePress>("KeypadCanvas");
    }

    /// <summary>
    /// Clicks the Key buttons in order, e.g. {4,0,7,1} clicks Key4, Key0, Key7 and then Key1.
    /// </summary>
    static void Type(int[] code)
    {
        foreach (int digit in code)
            Do("click Key" + digit);
    }

    [Fact]
    public void ActionTriggersShowTheirScreenAndStopThePlayer()
    {
        // The 2 s wait gets past the loading screen; the joystick is pushed first so the test can
        // see the trigger zero it.
        Start(3, "wait 2");
        gsh.joystick.direction = new Vector2(1, 0);
        Do("enter ActionTrigger");
        Assert.True(Active("ActionButton"));
        Assert.Equal(Vector2.zero, gsh.joystick.direction);
        Assert.True(gsh.joystick.stopMovement);
        Assert.False(Active("joystickParent"));

        Do("enter KeypadTrigger", "enter FingerTrigger");
        Assert.True(Active("KeypadCanvas") && Active("FingerScanner"));
    }

    [Fact]
    public void TheHoseDrainsTheFireAndAnEmptyMeterCompletesLevelTwo()
    {
        // Opening the hose and waiting 1 s should leave it pointing at the level's fire, the third
        // child of Level2, and the meter at 0.95.
        Start(2, "wait 2", "enter ActionTrigger", "click ActionButton", "wait 1");
        Vector3 aim = Obj("hoseInHand_Person").transform.TransformDirection(Vector3.forward);
        Vector3 toFire = (Obj("Level2").transform.GetChild(2).position - Obj("hoseInHand_Person").transform.position).normalized;
        // A dot product above 0.9999 keeps the aim within about 0.8 degrees of the fire.
        Assert.True(Vector3.Dot(aim, toFire) > 0.9999f);
        Assert.Equal(0.95f, gsh.fireSlider.value, 3);

        // With 1 s already gone, 19.1 s more (20.1 s of spraying) empties the meter, hides it and
        // stops the spray while movement stays locked.
        Do("wait 19.1");
        Assert.False(Active("fireSlider"));
        Assert.False(Active("sprayWater") || Active("gp_3"));
        Assert.True(gsh.joystick.stopMovement);
        // The completion screen must appear between 1.9 s and 2.0 s after that point.
        Do("wait 1.9");
        Assert.False(Active("level_complete"));
        Do("wait 0.1");
        Assert.True(Active("level_complete"));
    }

    [Fact]
    public void TheMeterDrainsOnlyOnAFireHitAndCompletesOnlyLevelTwo()
    {
        Start(3, "wait 2");
        Obj("thirdPersonPlayer").SetActive(true);
        // Placing the player halfway between the hose and Level3's fire child sets up a blocked
        // shot, so the first second must leave the meter full.
        Obj("thirdPersonPlayer").transform.position = (Obj("hoseInHand_Person").transform.position + Obj("Level3").transform.GetChild(2).position) * 0.5f;
        Do("enter ActionTrigger", "click ActionButton", "wait 1");
        Assert.Equal(1, gsh.fireSlider.value);

        Obj("thirdPersonPlayer").SetActive(false);
        FireHoseRaycast_Detector hose = Part<FireHoseRaycast_Detector>("hoseInHand_Person");
        float reach = hose.rayDistance;
        // With the player removed and the reach widened to 300, the meter must still read full
        // after a second; it is expected to drain only once the hose's own reach is restored.
        hose.rayDistance = 300;
        Do("wait 1");
        Assert.Equal(1, gsh.fireSlider.value);

        hose.rayDistance = reach;
        // Over 22 s the level 3 meter empties, yet the spray keeps running and no completion
        // screen opens.
        Do("wait 22");
        Assert.False(Active("fireSlider"));
        Assert.True(Active("sprayWater"));
        Assert.False(Active("level_complete"));
    }

    [Fact]
    public void TheRightCodeTurnsTheBoxGreenAndClosesTheKeypad()
    {
        KeyCodePress keypad = OpenKeypad();
        // Joins the digits into text, e.g. {1,2,3,4} gives "1234", to compare with the hint
        // labels.
        string code = string.Concat(keypad.vaultkeyCode);
        string[] hints = keypad.keyCodeHint.Select(hint => hint.text).ToArray();
        Assert.Equal(code, hints[keypad.RandomHintNumber]);
        Assert.All(hints, hint => Assert.Equal(4, hint.Length));
        Assert.Contains(string.Concat(keypad.fakeKeyCodes_1), hints);
        Assert.Contains(string.Concat(keypad.fakeKeyCodes_2), hints);

        Do("click Confirm");
        // Confirm on an empty field must not reach the script that prints "tapped Confirm".
        Assert.DoesNotContain("tapped Confirm", output.ToString());
        Type(keypad.vaultkeyCode);
        Assert.Equal(code, Part<InputField>("CodeField").text);
        Do("click Confirm");
        Assert.Equal(Color.green, Part<Image>("CodeBox").color);
        // The keypad closes and its success sound stops between 0.48 s and 0.52 s after a right
        // code.
        Do("wait 0.48");
        Assert.True(Active("KeypadCanvas"));
        Assert.True(Part<AudioSource>("rightKeyCode").isPlaying);
        Do("wait 0.04");
        Assert.False(Active("KeypadCanvas"));
        Assert.False(Part<AudioSource>("rightKeyCode").isPlaying);
    }

    [Fact]
    public void ACancelKeepsTheKeypadsCodeLength()
    {
        KeyCodePress keypad = OpenKeypad();
        // Shortening the code to 3 digits before a Cancel checks that the cancel keeps that
        // length, since three digits then enable Confirm and turn the box green.
        keypad.arrayLength = 3;
        Do("click Cancel", "wait 2.1");
        Type(keypad.vaultkeyCode.Take(3).ToArray());
        Assert.True(Part<Button>("Confirm").interactable);
        Do("click Confirm");
        Assert.Equal(Color.green, Part<Image>("CodeBox").color);
    }

    [Fact]
    public void AWrongCodeTurnsTheBoxRedAndNeedsACancel()
    {
        KeyCodePress keypad = OpenKeypad();
        // For digits 0 to 9 this changes each one, e.g. 8 becomes 0 and 9 becomes 1, so the typed
        // code is wrong at every position.
        int[] wrong = keypad.vaultkeyCode.Select(digit => (digit + 1) % 9).ToArray();
        Type(wrong);
        Do("click Confirm");
        Assert.Equal(Color.red, Part<Image>("CodeBox").color);
        Assert.True(Part<AudioSource>("wrongKeyCode").isPlaying);

        // Once red, the box stays red even for the right code until Cancel is pressed.
        Type(keypad.vaultkeyCode);
        Do("click Confirm");
        Assert.Equal(Color.red, Part<Image>("CodeBox").color);

        Do("click Cancel");
        Assert.Equal("", Part<InputField>("CodeField").text);
        Assert.Equal(Color.white, Part<Image>("CodeBox").color);
        // After a Cancel the keys stay locked until somewhere between 1.98 s and 2.02 s.
        Assert.False(Part<Button>("Key0").interactable);
        Do("wait 1.98");
        Assert.False(Part<Button>("Key0").interactable);
        Do("wait 0.04");
        Type(keypad.vaultkeyCode);
        Do("click Confirm");
        Assert.Equal(Color.green, Part<Image>("CodeBox").color);
    }

    [Fact]
    public void AHeldFingerIsCheckedAndAGrantedOneClosesTheScanner()
    {
        Start(3, "enter FingerTrigger");
        FingerPrint_Handler finger = Part<FingerPrint_Handler>("FingerScanner");
        // These limits pin the scan to a grant; the second run below sets only lowerLimit to 1 and
        // expects a denial.
        finger.upperLimit = 1;
        finger.lowerLimit = 2;
        Do("send FingerScanner fingerPrintScanner_State Down", "wait 0.1");
        Assert.True(Active("greenBar"));
        Assert.StartsWith("SCANNING", Part<Text>("scanningText").text);
        // The result appears between 2.15 s and 2.25 s after the finger goes down, and a granted
        // scan closes the scanner 2 s later.
        Do("wait 2.05");
        Assert.False(Active("accessButton"));
        Do("wait 0.1");
        Assert.Equal("accessGranted", Part<Image>("accessButton").sprite.name);
        Assert.Equal(new Color(0.3f, 1, 0, 1), finger.fadedFinger.color);
        Assert.True(Part<Outline>("fadedFinger").enabled);
        Assert.False(Active("scanningText") || Active("greenBar"));
        Do("wait 2");
        Assert.False(Active("FingerScanner"));

        // Starting again rebuilds the mission, so the handler must be fetched anew before its
        // limits are set.
        Start(3, "enter FingerTrigger");
        finger = Part<FingerPrint_Handler>("FingerScanner");
        finger.lowerLimit = 1;
        Do("send FingerScanner fingerPrintScanner_State Down", "wait 2.3", "wait 2");
        Assert.Equal("accessDenied", Part<Image>("accessButton").sprite.name);
        Assert.True(Active("FingerScanner"));
    }

    [Fact]
    public void ReleasingTheFingerResetsTheScan()
    {
        Start(3, "enter FingerTrigger", "send FingerScanner fingerPrintScanner_State Down", "wait 1");
        Do("send FingerScanner fingerPrintScanner_State Up", "wait 0.5");
        Assert.False(Active("scanningText") || Active("greenBar"));
        // Releasing mid-scan hides the scan display and clears the detector count.
        Assert.Equal(0, Part<FingerPrint_Handler>("FingerScanner").inFingerDetectors);

        // A 0.1 s tap and release before the real press checks that the 2.1 to 2.2 s result window
        // counts from the last press.
        Do("send FingerScanner fingerPrintScanner_State Down", "wait 0.1", "send FingerScanner fingerPrintScanner_State Up");
        Do("send FingerScanner fingerPrintScanner_State Down", "wait 2.1");
        Assert.False(Active("accessButton"));
        Do("wait 0.1");
        Assert.True(Active("accessButton"));

        // The state name is matched by case, so lower-case "up" does not clear the shown result.
        Do("send FingerScanner fingerPrintScanner_State up");
        Assert.True(Active("accessButton"));
    }

    [Fact]
    public void TheEyeScanBlinksForSixSecondsThenGrantsAndCloses()
    {
        // Sending taskHandler 7 opens the eye scanner directly, without a trigger.
        Start(7, "wait 2", "send Gameplay taskHandler 7", "wait 1");
        Part<EyeScanner_Handler>("EyeScanner").randmoAccessLowerLimit = 1;
        Do("click scannerButton", "wait 0.1");
        Assert.False(Active("scannerButton"));
        Assert.True(Active("scannerBar") && Active("scannerLookAt") && Active("scanningEye"));
        // The blinker starts lit and is dark 0.25 s later.
        Assert.Equal("lightOn", Part<Image>("scanBlinker").sprite.name);
        Do("wait 0.25");
        Assert.Equal("lightOff", Part<Image>("scanBlinker").sprite.name);

        // The result appears between 5.95 s and 6.05 s after the button click.
        Do("wait 5.6");
        Assert.False(Active("accessType"));
        Do("wait 0.1");
        Assert.Equal("accessGranted", Part<Image>("accessType").sprite.name);
        Assert.False(Active("scanBlinker") || Active("scanningEye"));
        Do("wait 2");
        Assert.False(Active("EyeScanner"));
    }

    [Fact]
    public void ADeniedEyeScanBringsTheScanButtonBack()
    {
        Start(7, "send Gameplay taskHandler 7", "wait 1");
        EyeScanner_Handler eye = Part<EyeScanner_Handler>("EyeScanner");
        // These limits pin the scan to a denial, which shows for 2 s before the scan button
        // returns and the scanner stays open.
        eye.randomAccessUpperLimit = 2;
        eye.randmoAccessLowerLimit = 4;
        Do("click scannerButton", "wait 6");
        Assert.Equal("accessDenied", Part<Image>("accessType").sprite.name);
        Assert.False(Active("scanBlinker"));
        Do("wait 2");
        Assert.False(Active("accessType"));
        Assert.True(Active("scannerButton") && Active("EyeScanner"));
    }

    [Fact]
    public void ThreeRightAnswersLetOkCloseTheQuizAndCompleteTheLevel()
    {
        Start(2, "wait 2", "send Gameplay taskHandler 2", "wait 1", "click Ok_dailoug_pressedSec");
        Assert.True(Active("mQuizCanvas"));
        // A wrong answer is marked but stays clickable, while a right one is locked.
        Do("click Answer1Wrong");
        Assert.Equal("wrong", Part<Image>("Answer1Wrong").overrideSprite.name);
        Assert.True(Part<Button>("Answer1Wrong").interactable);

        Do("click Answer1Right", "click Answer2Right");
        Assert.Equal("correct", Part<Image>("Question1").overrideSprite.name);
        Assert.False(Part<Button>("Answer1Right").interactable);
        Assert.Equal(2, gsh.options_count);
        // With only two right answers, calling ok_btn directly leaves the quiz open and the Ok
        // button disabled; the third answer unlocks it.
        Part<CompareHomeWorkOptions>("Answer1Right").ok_btn();
        Assert.True(Active("mQuizCanvas"));
        Assert.False(Part<Button>("ok_button").interactable);

        Do("click Answer3Right", "click ok_button");
        Assert.False(Active("mQuizCanvas"));
        Assert.True(Active("level_complete"));
    }

    [Fact]
    public void AKeysTapPlaysItsClick()
    {
        // Each key carries its own AudioSource, which plays the click clip on a tap.
        OpenKeypad();
        Assert.False(Part<AudioSource>("Key7").isPlaying);
        Do("click Key7");
        Assert.True(Part<AudioSource>("Key7").isPlaying);
        Assert.Equal("click", Part<AudioSource>("Key7").clip.name);
    }
}
