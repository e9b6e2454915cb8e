/*
 * Drives whole missions through commands and checks what the player would see. Start takes a level
 * number and a list of steps such as wait, click, send and key, and Do runs further steps on the
 * same run. Each test then asserts on which named objects are active, label text, sound sources,
 * PlayerPrefs and Time.timeScale. A later Start within one test begins a new run, yet values set
 * in PlayerPrefs before it are still there, which several tests rely on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : MissionTest
{
    /// <summary>
    /// Reads the string shown by the Text part of the named object, which the timer and dialog
    /// checks compare against.
    /// </summary>
    static string Text(string name)
    {
        return Part<Text>(name).text;
    }

    [Fact]
    public void ClosingTheObjectivePlaysTheOpeningCutsceneThenHandsOverControl()
    {
        // Two seconds pass before the objective dialog's Ok is clicked, and the checks that follow
        // bound each cutscene stage in time: the gameplay buttons are back 2 seconds later, and
        // the player, its camera and its controls take over after a further 5.5 seconds.
        Start(3, "wait 2", "click Ok_dailoug_pressed");
        Assert.False(Active("objective_dailoug"));
        Assert.True(Active("Cutscene1_Shot0"));
        Assert.False(Active("gp_1"));

        Do("wait 2");
        Assert.True(Active("gp_1") && Active("gp_2") && Active("gp_3"));
        Assert.False(Active("thirdPersonPlayer"));

        Do("wait 5.5");
        Assert.False(Active("Cutscene1"));
        Assert.True(Active("thirdPersonPlayer") && Active("thirdPersonPlayerCam") && Active("thirdPersonControl"));
        Assert.False(Active("vehicleControls"));
        Assert.False(gsh.joystick.stopMovement);
    }

    [Fact]
    public void ClosingASecondaryObjectiveStartsTheLevelsVehicleAndCountdown()
    {
        Start(3, "wait 2", "send Gameplay taskHandler 10");
        // Movement is stopped and the joystick's parent hidden first, so the later checks show
        // that the Ok click itself undoes both.
        gsh.joystick.stopMovement = true;
        Obj("joystickParent").SetActive(false);
        Do("click Ok_dailoug_pressedSec");
        Assert.False(Active("secObjective_dailoug") || Active("Tempcamera"));
        Assert.True(Active("joystick"));
        Assert.False(gsh.joystick.stopMovement);
        Assert.True(Active("playerFireTruck") && Active("playerTruckEnter") && Active("timerBg"));
        // The countdown starts at 155 seconds, so five seconds later it reads 150, which the timer
        // shows as minutes and seconds, 02:30.
        Assert.Equal(155, gsh.mTimerScript.TimerVal);

        Do("wait 5");
        Assert.Equal("02:30", Text("timerBg"));

        // On level 2 the same close opens the quiz instead, and no countdown is shown.
        Start(2, "wait 2", "send Gameplay openSecondaryObjective 10", "click Ok_dailoug_pressedSec");
        Assert.True(Active("mQuizCanvas"));
        Assert.False(Active("timerBg"));
    }

    [Fact]
    public void LevelTriggersStepTheMissionOnToCompletion()
    {
        // Each taskHandler 5 message moves level 5 one step on: the first brings in the car, the
        // second puts the player where playerCarEnter stands, and the third starts the final
        // cutscene.
        Start(5, "wait 2", "send Gameplay taskHandler 5");
        Assert.True(Active("fadeToBlack") && Active("playerCar") && Active("playerCarEnter"));
        Assert.Equal("Secondary objective 9", Text("secObjective_dailoug_text"));

        // The entry point is moved first, so that the next step can be checked by where the player
        // ends up.
        Obj("playerCarEnter").transform.position = new Vector3(1, 2, 3);
        Do("send Gameplay taskHandler 5");
        Assert.True(Active("thirdPersonPlayer") && Active("thirdPersonControl"));
        Assert.Equal(new Vector3(1, 2, 3), Obj("thirdPersonPlayer").transform.position);

        Do("send Gameplay taskHandler 5");
        Assert.True(Active("Cutscene3_Shot0"));
        Assert.False(Active("gp_1"));
        // Completion shows between 6.9 and 7.1 seconds after the final cutscene starts, and by
        // then three tasks are counted, one per message.
        Do("wait 6.9");
        Assert.False(Active("level_complete"));
        Do("wait 0.2");
        Assert.True(Active("level_complete"));
        Assert.Equal(3, gsh.levelTasks);
    }

    [Fact]
    public void CompletingALevelShowsTheDialogThenNearlyStopsTime()
    {
        // Completing level 1 saves 2 as the unlocked level, vibrates, swaps the music for the
        // completion sound and disables the listener. The ad request waits, and one second later
        // time is all but stopped.
        Start(1, "wait 2", "send Gameplay level_complete_dailoug");
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Contains("[device] vibrate", output.ToString());
        Assert.False(Part<AudioSource>("musicSource").isPlaying);
        Assert.Equal("levelComplete", Part<AudioSource>("effectsSource").clip.name);
        Assert.True(Part<AudioSource>("effectsSource").isPlaying);
        Assert.False(Obj("SoundManager").GetComponent<AudioListener>().enabled);
        Assert.True(Active("level_complete"));
        Assert.False(Active("rate_us_dialoug"));
        Assert.False(Active("Level1"));
        Assert.DoesNotContain("ad slot 2", output.ToString());

        Do("wait 1");
        Assert.Equal(0.0000001f, Time.timeScale);
        Assert.Contains("[ads] ad slot 2 asked for", output.ToString());
    }

    [Fact]
    public void OnlyCompletingTheHighestUnlockedLevelUnlocksTheNext()
    {
        // With level 4 unlocked, completing level 2 leaves the value at 4, while completing level
        // 4 raises it to 5 and the script's own copy follows.
        PlayerPrefs.SetInt("unlockLevel", 4);
        Start(2, "send Gameplay level_complete_dailoug");
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));

        Start(4, "send Gameplay level_complete_dailoug");
        Assert.Equal(5, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Equal(5, gsh.unlockedLevel_Prefs);
    }

    [Fact]
    public void TheRateDialogShowsOnlyAfterTheFirstCompletionOfLevelThree()
    {
        // The first completion of level 3 shows the rate dialog, while a second completion in the
        // same test goes straight to the completion dialog instead.
        Start(3, "send Gameplay level_complete_dailoug");
        Assert.True(Active("rate_us_dialoug"));

        Start(3, "send Gameplay level_complete_dailoug");
        Assert.False(Active("rate_us_dialoug"));
        Assert.True(Active("level_complete"));
    }

    [Fact]
    public void TheLevelFailsOnceWhenTheCountdownRunsOut()
    {
        // Closing level 4's dialog starts a countdown that runs out between 29.9 and 30.1 seconds
        // later. The failure then shows with the timer at 00:00, and one more second still leaves
        // a single User Failed line and time nearly stopped.
        Start(4, "wait 2", "send Gameplay taskHandler 4");
        Assert.True(Active("mThief"));
        Do("click Ok_dailoug_pressedSec", "wait 29.9");
        Assert.False(Active("level_fail"));

        Do("wait 0.2");
        Assert.True(Active("level_fail"));
        Assert.False(Active("Level4"));
        Assert.Equal("levelFail", Part<AudioSource>("effectsSource").clip.name);
        Assert.Equal("00:00", Text("timerBg"));
        Do("wait 1");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output.ToString(), "User Failed"));
        Assert.Equal(0.0000001f, Time.timeScale);
    }

    [Fact]
    public void OnlyTheFirstOfFailAndCompleteCounts()
    {
        // Whichever of fail and complete comes first decides the outcome, and a fail first also
        // leaves the unlocked level at 0.
        Start(1, "send Gameplay level_fail_dailoug", "send Gameplay level_complete_dailoug");
        Assert.True(Active("level_fail"));
        Assert.False(Active("level_complete"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlockLevel"));

        Start(1, "send Gameplay level_complete_dailoug", "send Gameplay level_fail_dailoug");
        Assert.True(Active("level_complete"));
        Assert.False(Active("level_fail"));
    }

    [Fact]
    public void PauseSlowsTimeAfterHalfASecondAndResumeRestoresIt()
    {
        // Pause hides the gameplay buttons and stops the music at once, but time slows and the ad
        // slot is asked for only after half a second.
        Start(3, "wait 2", "click Ok_dailoug_pressed", "wait 2", "click pause_game_play");
        Assert.True(Active("pause_dailoug"));
        Assert.False(Active("gp_1"));
        Assert.False(Part<AudioSource>("musicSource").isPlaying);
        Do("wait 0.5");
        Assert.Equal(0.0000001f, Time.timeScale);
        Assert.Contains("[ads] ad slot 3 asked for", output.ToString());

        Do("click resume_game_play");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("pause_dailoug"));
        Assert.True(Active("gp_1"));
        Assert.True(Part<AudioSource>("musicSource").isPlaying);
    }

    [Fact]
    public void TheBackKeyPausesAndAQuickResumeLeavesTimeRunning()
    {
        // Resuming 0.2 seconds after pausing comes before that half-second mark, so time stays at
        // 1 and no pause ad is asked for.
        Start(3, "wait 2", "key Escape");
        Assert.True(Active("pause_dailoug"));

        Do("wait 0.2", "click resume_game_play", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("pause_dailoug"));
        Assert.DoesNotContain("ad slot 3", output.ToString());
    }

    [Fact]
    public void RestartReloadsTheLevelAndHomeAndNextLoadTheMenu()
    {
        // Restart after a fail reloads scene 2 at normal speed within 0.02 seconds. Home and next
        // both lead to scene 1: home also saves a pref and keeps the sound manager instance, while
        // next saves Yes under Coming_From_GP and stops the effects sound.
        Start(3, "wait 2", "send Gameplay level_fail_dailoug", "wait 1", "click restart_game_play", "wait 0.02");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("Level3") && Active("loadingScreenObject"));
        Assert.False(Active("level_fail"));

        Do("send Gameplay level_fail_dailoug", "click home");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("ChartBoastPart"));
        Assert.True(SoundManager_Script._instance);

        Start(3, "send Gameplay level_complete_dailoug", "click next_button_pressed");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Yes", PlayerPrefs.GetString("Coming_From_GP"));
        Assert.False(Part<AudioSource>("effectsSource").isPlaying);
    }

    [Fact]
    public void RateUsOpensTheStoreAndNotNowShowsTheCompletionDialog()
    {
        Start(3, "send Gameplay level_complete_dailoug", "click rateUSButton");
        // The store link is checked through the line the browser stub writes.
        Assert.Contains("[browser] open " + Mission.StoreAddress, output.ToString());

        Do("click not_now_rate");
        Assert.False(Active("rate_us_dialoug"));
        Assert.True(Active("level_complete"));
    }

    [Fact]
    public void TheSirenTurnsOnAndOffAndIgnoresOtherValues()
    {
        // Each siren button turns the Gameplay object's audio on or off and swaps itself for the
        // other one. Sending 2 while it is on, or -1 while it is off, changes nothing.
        Start(3, "click mSirenOn");
        Assert.True(Part<AudioSource>("Gameplay").enabled);
        Assert.True(Active("mSirenOff"));
        Assert.False(Active("mSirenOn"));

        Do("send Gameplay PlaySirenSound 2");
        Assert.True(Part<AudioSource>("Gameplay").enabled);
        Do("click mSirenOff");
        Assert.False(Part<AudioSource>("Gameplay").enabled);
        Assert.True(Active("mSirenOn"));
        Do("send Gameplay PlaySirenSound -1");
        Assert.True(Active("mSirenOn"));
        Assert.False(Active("mSirenOff"));
    }

    [Fact]
    public void BreakfastIsPickedUpThenPutBack()
    {
        // The first click on the breakfast picks it up and shows the crouch button. The second
        // puts it back, hides the stove copy and the crouch button, and moves the objective text
        // from 1 to 7.
        Start(1, "send Gameplay taskHandler 1", "click BreakfastHandler");
        Assert.False(Active("mBreakfast"));
        Assert.Equal("Secondary objective 1", Text("secObjective_dailoug_text"));
        Assert.True(Active("mCrouchBtn"));

        Do("click BreakfastHandler");
        Assert.True(Active("mBreakfast"));
        Assert.False(Active("mBreakFastOnStove") || Active("mCrouchBtn"));
        Assert.Equal("Secondary objective 7", Text("secObjective_dailoug_text"));
    }

    [Fact]
    public void ClothesAndControlsSwitch()
    {
        Start(3, "send Gameplay civilClothesHandler");
        Assert.True(Active("civilClothes"));
        Assert.False(Active("fireFighterClothes"));
        Assert.Equal(gsh.civilClothes_tex, gsh.pantsMaterial.mainTexture);
        Do("send Gameplay fireFighterClothesHandler");
        Assert.True(Active("fireFighterClothes"));
        Assert.Equal(gsh.firefighterClothes_tex, gsh.pantsMaterial.mainTexture);

        Do("send Gameplay loadCarControls");
        Assert.True(gsh.joystick.stopMovement);
        Assert.True(Active("vehicleControls"));
        Assert.False(Active("thirdPersonControl"));
        Do("send Gameplay loadThirdPersonControls");
        Assert.False(gsh.joystick.stopMovement || Active("vehicleControls"));

        Do("send Gameplay hideAllControls");
        Assert.True(gsh.joystick.stopMovement);
        Assert.False(Active("gp_3"));
        Do("send Gameplay showAllControls");
        Assert.False(gsh.joystick.stopMovement);
        Assert.True(Active("gp_3"));
    }

    [Fact]
    public void SecondaryObjectivePopUpsComeFromTheLevelsList()
    {
        // Each SecObjecPopup shows the next line of level 6's list after a delay bounded here
        // between 1.9 and 2.0 seconds, and after two pop-ups the level's index reads 1.
        Start(6, "send Gameplay SecObjecPopup", "wait 1.9");
        Assert.False(Active("secObjective_dailoug"));
        Do("wait 0.1");
        Assert.Equal("Level 6 secondary objective 1", Text("secObjective_dailoug_text"));
        Do("send Gameplay SecObjecPopup", "wait 2");
        Assert.Equal("Level 6 secondary objective 2", Text("secObjective_dailoug_text"));
        Assert.Equal(1, Obj("Level6").GetComponent<SecondaryObjective_Assign>().indexNum);
    }

    [Fact]
    public void TheCompletionTriggerTurnsOnAndADelayedCompletionFollows()
    {
        // The completion trigger is the fourth child of Level8, and the delayed completion lands
        // between 0.08 and 0.12 seconds after it is asked for.
        Start(8, "send Gameplay enableLevelCompleteTrigger");
        Assert.True(Active("CompleteTrigger"));
        Assert.Same(Obj("Level8").transform.GetChild(3).gameObject, Obj("CompleteTrigger"));

        Do("send Gameplay level_complete_dailoug_delay", "wait 0.08");
        Assert.False(Active("level_complete"));
        Do("wait 0.04");
        Assert.True(Active("level_complete"));
    }
}
