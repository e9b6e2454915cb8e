/*
 * Runs one gameplay scene. At Awake it gathers the level roots from a parent object and reads the
 * chosen level number from PlayerPrefs. It then activates that level, places the player characters
 * and vehicles at the level's spawn children, and shows a timed loading screen followed by the
 * objective dialog. Pressing OK on the objective starts a level-specific cutscene coroutine, which
 * usually ends by handing over third-person controls. Gameplay triggers then call taskHandler,
 * which steps through each mission's stages using the shared levelTasks counter. Completion and
 * failure share one guard flag, freeze time after a delay and request an interstitial ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gameplay_Script_Handler : MonoBehaviour
{
    [Header("### Objective Screens and Objective Text ###")]
    public GameObject objective_dailoug;
    public GameObject secObjective_dailoug;
    /// <summary>
    /// Read by initializeObjective_Text at index selectedLevel_Prefs - 1, so entry 0 is the
    /// objective for level 1.
    /// </summary>
    public string[] objectiveText;
    /// <summary>
    /// Indexed directly by the number given to openSecondaryObjective. Calls in this class use
    /// indices 1 through 10, so at least eleven entries are needed.
    /// </summary>
    public string[] secObjective;

    /// <summary>
    /// The three buttons are switched together by hide_all_game_play_buttons and
    /// show_all_game_play_buttons. gp_3 is also switched on its own by hideAllControls and
    /// showAllControls.
    /// </summary>
    [Header("### Assign Gameplay Button ###")]
    public GameObject gp_1;
    public GameObject gp_2;
    public GameObject gp_3;

    [Header("### Loading Screen ###")]
    public GameObject loadingScreenObject;

    [Header("### Level Paused Dialoug ###")]
    public GameObject pause_dailoug;

    [Header("### Level Failed Dialoug ###")]
    public GameObject level_fail;

    [Header("### Level Complete Dialoug ###")]
    public GameObject level_complete;
    public GameObject Recievetoken;

    [Header("### Total Levels in Scene ###")]
    [Header("-- No need to assign levels here automatically assigned on runtime --")]
    [SerializeField]
    private GameObject[] totalLevels;
    /// <summary>
    /// Awake turns each direct child into one totalLevels entry in sibling order, so child n is
    /// level n. In loadNextLevel each level root supplies a vehicle pose at child 0 and a character
    /// pose at child 1. enableLevelCompleteTrigger treats its last child as the completion trigger.
    /// </summary>
    public GameObject totalLevels_Parent;
    /// <summary>
    /// Hidden at Awake for level 7. It is switched back on by several cutscenes and by the first
    /// stage of task 6.
    /// </summary>
    public GameObject CityMap;

    [Header("### Other Gameplay Variables ###")]
    public GameObject KeypadCanvas;
    public GameObject FingerScanner;
    public GameObject EyeScanner;
    /// <summary>
    /// Guard shared by level_complete_dailoug and level_fail_dailoug, so only the first of them
    /// runs its body. Nothing in this class sets it back to false. A fresh run needs the scene to
    /// be reloaded.
    /// </summary>
    public bool level_complete_or_fail_event = false;
    public bool displayAdsOnce;
    /// <summary>
    /// Inspector test switches. Update clears each one before calling its dialog method, so ticking
    /// it fires the dialog once.
    /// </summary>
    public bool level_complete_test = false;
    public bool level_fail_test = false;
    /// <summary>
    /// While true, Update turns hoseInHand_Person every frame toward the fire object stored at
    /// fireInLevels[selectedLevel_Prefs].
    /// </summary>
    public bool sprayingWater = false;
    public GameObject rate_us_dialoug;
    /// <summary>
    /// Loaded from the "Selected_level" key in Awake, defaulting to 1. It indexes totalLevels,
    /// fireInLevels and (minus one) objectiveText.
    /// </summary>
    public int selectedLevel_Prefs;
    /// <summary>
    /// Written only when completing the level raises the "unlockLevel" key.
    /// </summary>
    public int unlockedLevel_Prefs;
    /// <summary>
    /// Stage counter read by every taskHandler branch. It starts at 0 and is never reset in this
    /// class, so one scene run follows one mission's stage sequence.
    /// </summary>
    public int levelTasks;
    /// <summary>
    /// Full-screen overlay. Cutscenes flash it by toggling it active, while initFadeToBlack also
    /// drives its Animator's "fadeToBlack" bool.
    /// </summary>
    public GameObject fadeToBlack;
    public GameObject vehicleControls;
    public GameObject thirdPersonControl;
    public GameObject thirdPersonPlayerCam;
    public GameObject vehicleCam;
    public GameObject thirdPersonPlayer;
    public GameObject thirdPersonPlayer2;
    public GameObject thirdPersonPlayer2Cam;
    public GameObject playerCar;
    public GameObject playerVan;
    public GameObject playerFireTruck;
    public GameObject playerCarEnter;
    public GameObject playerTruckEnter;
    public GameObject PlayerVanEnter;
    public GameObject fireFighterClothes;
    public GameObject civilClothes;
    public GameObject timerBg;
    public GameObject hoseInHand_Person;
    public GameObject sprayWater;
    public GameObject ActionButton;
    public Texture civilClothes_tex;
    public Texture firefighterClothes_tex;
    /// <summary>
    /// Setting stopMovement to true freezes joystick movement. The control-switching methods and
    /// Ok_dailoug_pressedSec flip it.
    /// </summary>
    public InvectorJoystick joystick;
    /// <summary>
    /// Its mainTexture is swapped by civilClothesHandler and fireFighterClothesHandler. Every
    /// renderer sharing this Material changes with it.
    /// </summary>
    public Material pantsMaterial;
    public Image imageParent;
    public Image imageFiller;
    public Slider fireSlider;
    public GameObject[] fireInLevels;
    /// <summary>
    /// Static handle to the instance, assigned first thing in Awake. Ok_dailoug_pressedSec reaches
    /// the joystick through it.
    /// </summary>
    public static Gameplay_Script_Handler gsh;
    public GameObject VaultDoor;
    public GameObject VaultRoundDoor;
    /// <summary>
    /// Holds the cutscene roots for every level, not just level 1. Indices 0 to 17 are used below,
    /// so it needs eighteen entries. Child 0 of each root is its first shot, and some roots use
    /// children 1 and 2 as well.
    /// </summary>
    public GameObject[] Cutscene_level_1;
    public GameObject Gangster_car;
    public GameObject Protocol;
    public GameObject mSirenOff;
    public GameObject mSirenOn;
    /// <summary>
    /// Task 11 clears its shouldLoop flag before the closing cutscene starts.
    /// </summary>
    public Protocol_Detection_Script Protocol_Detection_Script;

    /// <summary>
    /// Switched off whenever the secondary objective dialog is dismissed.
    /// </summary>
    public GameObject Tempcamera;
    public GameObject mBreakfast;
    public GameObject mCrouchBtn;
    public GameObject mBreakFastOnStove;
    public GameObject mThief;
    public GameObject mQuizCanvas;
    public TimeScript mTimerScript;
    
    private int option;
    /// <summary>
    /// Plain read and write access to option, with no checks or side effects.
    /// </summary>
    public int options_count
    {
        set
        {
            option = value;
        }
        get
        {
            return option;
        }
    }
    /// <summary>
    /// The order matters. gsh is set before anything else, and totalLevels must be filled before
    /// loadNextLevel indexes it. Time.timeScale is reset to 1 because it survives scene loads, and
    /// the pause and complete/fail paths leave it near zero.
    /// </summary>
    void Awake()
    {
        gsh = this;
        //Init available levels in Scene
        totalLevels = new GameObject[totalLevels_Parent.transform.childCount];
        // With a parent of 14 children, totalLevels gets indices 0 to 13, so levels 1 to 13 can
        // load. Index 0 is never selected by default.
        for (int i = 0; i < totalLevels_Parent.transform.childCount; i++)
        {
            totalLevels[i] = totalLevels_Parent.transform.GetChild(i).gameObject;
        }

        //Setup sounds and Init selected Level
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
        // Falls back to level 1 when the key has never been saved.
        selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level", 1);
        Debug.Log("Hide Banner and Log Screen Event Call Sent");
        // Reports the level number through the analytics helper as soon as the scene wakes.
        ConsoliGSSUtills.logScreen("User started playing : " + selectedLevel_Prefs);
        
        //Load Level
        Time.timeScale = 1;
        if (selectedLevel_Prefs == 7)
        {
            CityMap.SetActive(false);
        }
        // The bounds check skips loading for any stored level number at or beyond the child count.
        // The loading screen and objective dialog still run afterwards.
        if (selectedLevel_Prefs < totalLevels.Length)
        {
            loadNextLevel(selectedLevel_Prefs);
        }

        //Close LoadScreenDisplay Dialoug and init objective text
        StartCoroutine(loadScreenDisplay());
    }

    #region LevelInits
    /// <summary>
    /// Activates the chosen level root and moves the relevant character and vehicle onto its spawn
    /// children. The branches read the poses from totalLevels[selectedLevel_Prefs], which equals
    /// levelNumber because Awake passes that same value. Position and rotation are copied one after
    /// the other from the same child.
    /// </summary>
    void loadNextLevel(int levelNumber)
    {
        //#################################################################
        //THIS METHOD IS FOR LOADING ALL THE RELEVANT ASSETS FOR LEVELS
        //#################################################################
        totalLevels[levelNumber].SetActive(true);

        //######### LEVEL 1 INITS #########
        if (levelNumber == 1)
        {
            // Levels 1, 2 and 7 position thirdPersonPlayer2. The other levels position
            // thirdPersonPlayer, with a vehicle placed first where the level has one.
            thirdPersonPlayer2.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer2.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
        //######### LEVEL 2 INITS #########
        else if (levelNumber == 2)
        {
            thirdPersonPlayer2.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer2.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
        //######### LEVEL 3 INITS #########
        else if (levelNumber == 3)
        {
            playerCar.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(0).position;
            playerCar.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(0).rotation;
            thirdPersonPlayer.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
        //######### LEVEL 4 INITS #########
        else if (levelNumber == 4)
        {
            thirdPersonPlayer.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
        //######### LEVEL 5 INITS #########
        else if (levelNumber == 5)
        {
            playerCar.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(0).position;
            playerCar.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(0).rotation;
            thirdPersonPlayer.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
        //######### LEVEL 6 INITS #########
        else if (levelNumber == 6 || levelNumber == 13)
        {
            // Levels 6 and 13 have no opening cutscene in Ok_dailoug_pressed, so the on-foot
            // player, its controls and its camera are switched on here instead.
            thirdPersonPlayer.SetActive(true);
            loadThirdPersonControls();
            thirdPersonPlayerCam.SetActive(true);
            thirdPersonPlayer.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
            playerCar.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(0).position;
            playerCar.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(0).rotation;
        }
        //######### LEVEL 7 INITS #########
        else if (levelNumber == 7)
        {
            thirdPersonPlayer2.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer2.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
        //######### LEVEL 8 INITS #########
        else if (levelNumber == 8)
        {
            // Level 8 also enables the player and controls right away, even though its cutscene_9
            // enables them again when it ends.
            thirdPersonPlayer.SetActive(true);
            loadThirdPersonControls();
            thirdPersonPlayerCam.SetActive(true);
            thirdPersonPlayer.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
            playerCar.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(0).position;
            playerCar.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(0).rotation;
        }
        //######### LEVEL 9 INITS #########
        else if(levelNumber == 9)
        {
            thirdPersonPlayer.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
        //######### LEVEL 10 INITS #########
        else if (levelNumber == 10)
        {
            playerCar.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(0).position;
            playerCar.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(0).rotation;
            thirdPersonPlayer.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
        //######### LEVEL 11 INITS #########
        else if (levelNumber == 11)
        {
            // Level 11 spawns the fire truck, not the car, at child 0.
            playerFireTruck.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(0).position;
            playerFireTruck.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(0).rotation;
            thirdPersonPlayer.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
        //######### LEVEL 12 INITS #########
        else if (levelNumber == 12)
        {
            thirdPersonPlayer.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
            thirdPersonPlayer.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        }
    }
    #endregion

    #region IEnumerator Cutscenes
    /// <summary>
    /// After a 2-second wait, puts thirdPersonPlayer on thirdPersonPlayer2's exact pose and then
    /// swaps which of the two is active. Copying the pose before activation means the replacement
    /// appears where the other one stood.
    /// </summary>
    IEnumerator ChangeCivilianModel()
    {
        yield return new WaitForSeconds(2f);
        thirdPersonPlayer.transform.position = thirdPersonPlayer2.transform.position;
        thirdPersonPlayer.transform.rotation = thirdPersonPlayer2.transform.rotation;
        thirdPersonPlayer2.SetActive(false);
        thirdPersonPlayer.SetActive(true);
    }
    #endregion

    /// <summary>
    /// taskNum selects a mission script, and its value need not equal the level number (task 4 is
    /// labelled for level 10). levelTasks selects the stage within that mission. Most branches
    /// increment levelTasks after acting, so repeated calls walk the stages in order. For task 5,
    /// the first call spawns the car, the second puts the player on foot at the car entry point,
    /// and the third plays cutscene_4, which completes the level. Later calls only keep counting.
    /// </summary>
    public void taskHandler(int taskNum)
    {
        #region Level1 Task Handling
        //lvl 1
        if (taskNum == 1)
        {
            // The first stage reveals the crouch button, which BreakfastHandler hides again.
            if (levelTasks == 0)
            {
               mCrouchBtn.SetActive(true);
               StartCoroutine(initFadeToBlack(1));
            }
            else if (levelTasks == 1)
            {
               StartCoroutine(initFadeToBlack(1));
               // Buttons are hidden before the complete dialog so they cannot be pressed behind
               // it.
               hide_all_game_play_buttons();
               level_complete_dailoug();
            }
            levelTasks++;
        }
    #endregion

        #region Level2 Task
        //Lvl 2
    else if (taskNum == 2)
        {
            if (levelTasks == 0)
            {
                // The quiz coroutine covers the screen and then shows secondary objective 10.
                StartCoroutine(Quiz_CoRoutine());
            }
            levelTasks++;
        }
        #endregion
        else if (taskNum == 3)
        {
            if (levelTasks == 0)
            {
                StartCoroutine(initFadeToBlack(1));
                // Spawns the car and its entry trigger together with secondary objective 2, so the
                // next objective is driving.
                openSecondaryObjective(2);
                playerCar.SetActive(true);
                playerCarEnter.SetActive(true);
            }
            else if (levelTasks == 1)
            {
                level_complete_dailoug();
                StartCoroutine(initFadeToBlack(1));
                hide_all_game_play_buttons();
            }
            levelTasks++;
        }
        #region Level 10 Task
        //Lvl 10
        else if (taskNum == 4)
        {
            if (levelTasks == 0)
            {
                
                // The thief appears alongside secondary objective 8. The next call ends the
                // mission through cutscene10_2.
                openSecondaryObjective(8);
                mThief.SetActive(true);
            }
            else if (levelTasks == 1)
            {
                hide_all_game_play_buttons();
                // The timer display is hidden before the closing cutscene, which finishes with the
                // complete dialog.
                timerBg.SetActive(false);
                StartCoroutine(cutscene10_2());
            }
            levelTasks++;
        }
        #endregion
        else if (taskNum == 5)
        {
            // Stage 0 spawns the car, stage 1 gets the player out at the car entry point, and
            // stage 2 plays the completing cutscene.
            Debug.Log("Here");
            if (levelTasks == 0)
            {
                StartCoroutine(initFadeToBlack(1));
                openSecondaryObjective(9);
                playerCar.SetActive(true);
                playerCarEnter.SetActive(true);
            }
            else if (levelTasks == 1)
            {
                // The on-foot player is placed on the car entry object's pose before being
                // activated, and the vehicle camera is then switched off in favour of the player
                // camera.
                thirdPersonPlayer.transform.position = playerCarEnter.transform.position;
                thirdPersonPlayer.transform.rotation = playerCarEnter.transform.rotation;
                thirdPersonPlayer.SetActive(true);
                loadThirdPersonControls();
                thirdPersonPlayerCam.SetActive(true);
                vehicleCam.SetActive(false);
            }
            else if (levelTasks == 2)
            {
                StartCoroutine(initFadeToBlack(1));
                Debug.Log("Em here");
                StartCoroutine(cutscene_4());
                hide_all_game_play_buttons();
            }
            levelTasks++;
        }
        else if (taskNum == 6)
        {
            if (levelTasks == 0)
            {
                StartCoroutine(initFadeToBlack(1));
                openSecondaryObjective(5);
                playerCar.SetActive(true);
                playerCarEnter.SetActive(true);
                // The city map comes back on for the drive started at this stage.
                CityMap.SetActive(true);
            }
            else if (levelTasks == 1)
            {
                StartCoroutine(initFadeToBlack(1));
                hide_all_game_play_buttons();
                level_complete_dailoug();
            }
            levelTasks++;
        }
        else if (taskNum == 7)
        {
            if (levelTasks == 0)
            {
                StartCoroutine(initFadeToBlack(1));
                // The eye scanner appears one second after the fade begins.
                StartCoroutine(EyeScannerCoroutine());
            }
            else if (levelTasks == 1)
            {
                // Stage 1 only shows secondary objective 4. Stage 2 returns control on foot, and
                // stage 3 completes the level.
                openSecondaryObjective(4);
            }
            else if (levelTasks == 2)
            {
                thirdPersonPlayer.transform.position = playerCarEnter.transform.position;
                thirdPersonPlayer.transform.rotation = playerCarEnter.transform.rotation;
                thirdPersonPlayer.SetActive(true);
                loadThirdPersonControls();
                thirdPersonPlayerCam.SetActive(true);
                vehicleCam.SetActive(false);
            }
            else if (levelTasks == 3)
            {
                hide_all_game_play_buttons();
                level_complete_dailoug();
            }
            levelTasks++;
        }
        else if (taskNum == 8)
        {
            if (levelTasks == 0)
            {
                StartCoroutine(initFadeToBlack(1));
                openSecondaryObjective(6);
                playerCar.SetActive(true);
                playerCarEnter.SetActive(true);
            }
            else if (levelTasks == 1)
            {
                StartCoroutine(initFadeToBlack(1));
                playerCar.SetActive(false);
                thirdPersonPlayerCam.SetActive(false);
                // level_complete_dailoug runs at once here, and cutscene_10 calls it again about
                // seven seconds later. The shared guard flag makes the second call do nothing.
                StartCoroutine(cutscene_10());
                hide_all_game_play_buttons();
                level_complete_dailoug();
            }

            levelTasks++;
        }
        else if(taskNum == 9)
        {
            // Task 9 never changes levelTasks, so any call made while the counter is 0 starts
            // cutscene8_2, and that cutscene completes the level.
            if (levelTasks == 0)
            {
                StartCoroutine(cutscene8_2());
            }
        }
        else if (taskNum == 10)
        {
            if (levelTasks == 0)
            {
                StartCoroutine(initFadeToBlack(1));
                // Stage 1 of task 10 has no action of its own but still advances the counter. The
                // civilian-clothes cutscene therefore runs on the third call.
                openSecondaryObjective(3);
                playerCar.SetActive(true);
                playerCarEnter.SetActive(true);
            }
            else if (levelTasks == 2)
            {
                StartCoroutine(initFadeToBlack(1));
                // The outfit is switched before cutscene_5 starts, so the player appears in
                // civilian clothes when control returns.
                civilClothesHandler();
                StartCoroutine(cutscene_5());
                hide_all_game_play_buttons();
            }
            levelTasks++;
        }
        else if (taskNum == 11)
        {
            if (levelTasks == 0)
            {
                StartCoroutine(initFadeToBlack(1));
                openSecondaryObjective(4);
                // Task 11 uses the fire truck and its entry trigger instead of the car.
                playerFireTruck.SetActive(true);
                playerTruckEnter.SetActive(true);
            }
            else if (levelTasks == 1)
            {
                // The protocol script's loop is stopped before the closing cutscene_8 plays.
                Protocol_Detection_Script.shouldLoop = false;
                StartCoroutine(initFadeToBlack(1));
                StartCoroutine(cutscene_8());
                hide_all_game_play_buttons();
            }
            
            levelTasks++;
        }
        else if (taskNum == 12)
        {
            if (levelTasks == 0)
            {
                // Like task 9, task 12 leaves levelTasks unchanged and starts its closing cutscene
                // whenever the counter is 0.
                StartCoroutine(ClosingCutSceneChildFinding());
            }
        }
        else if (taskNum == 13)
        {
            if (levelTasks == 0)
            {
                StartCoroutine(initFadeToBlack(1));
                openSecondaryObjective(5);
                playerCar.SetActive(true);
                playerCarEnter.SetActive(true);
            }
            else if (levelTasks == 1)
            {
                StartCoroutine(initFadeToBlack(1));
                hide_all_game_play_buttons();
                level_complete_dailoug();
            }
            levelTasks++;
        }
    }

#region Level 2 Quiz At HOme
    /// <summary>
    /// Worked timing: at 0 s the first fade shows the overlay. At 1 s this coroutine starts the
    /// fade-out branch, which sets the animator bool and hides the overlay at 3 s. The first fade's
    /// own fade-out call arrives at 2 s and repeats the hide at 4 s. The secondary objective opens
    /// at 1 s, while the screen is still covered.
    /// </summary>
    IEnumerator Quiz_CoRoutine()
    {
        StartCoroutine(initFadeToBlack(1));
        yield return new WaitForSeconds(1f);
        StartCoroutine(initFadeToBlack(-1));
        openSecondaryObjective(10);
        

    }
    #endregion

    #region Level 1 Cutscenes
    /// <summary>
    /// Shows the first shot for 5 seconds, flashes the overlay twice (1 s on, 2 s off, 1 s on),
    /// then hands control to thirdPersonPlayer2 with its own camera. Ok_dailoug_pressed starts it
    /// for level 1.
    /// </summary>
    IEnumerator cutscene_1()
    {
        Cutscene_level_1[0].SetActive(true);
        Cutscene_level_1[0].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(5);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        yield return new WaitForSeconds(2);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[0].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        thirdPersonPlayer2.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayer2Cam.SetActive(true);
        Cutscene_level_1[0].SetActive(false);
    }
    #endregion

    #region Level 2 Cutscene
    /// <summary>
    /// Plays two shots, children 0 and 1, with a one-second black flash before each cut. It then
    /// gives control to thirdPersonPlayer. Used for level 3.
    /// </summary>
    IEnumerator cutscene_2()
    {
        Cutscene_level_1[1].SetActive(true);
        Cutscene_level_1[1].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[1].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        Cutscene_level_1[1].gameObject.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(4);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[1].gameObject.transform.GetChild(1).gameObject.SetActive(false);
        thirdPersonPlayer.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayerCam.SetActive(true);
        Cutscene_level_1[1].SetActive(false);
    }
    #endregion

    #region Level 3 Cutscene
    /// <summary>
    /// A single 3-second shot with one black flash, then on-foot control after a further second.
    /// Used for level 5.
    /// </summary>
    IEnumerator cutscene_3()
    {
        Cutscene_level_1[2].SetActive(true);
        Cutscene_level_1[2].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[2].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        thirdPersonPlayer.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayerCam.SetActive(true);
        Cutscene_level_1[2].SetActive(false);
    }
    #endregion

    #region Level 4 Cutscene
    /// <summary>
    /// Used by task 5's final stage. Unlike most cutscenes, it ends by raising the level complete
    /// dialog instead of returning control.
    /// </summary>
    IEnumerator cutscene_4()
    {
        Debug.Log("I am in CutScene 4");
        Cutscene_level_1[3].SetActive(true);
        Cutscene_level_1[3].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[3].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        level_complete_dailoug();
        Cutscene_level_1[3].SetActive(false);
    }
    #endregion

    #region Level 5 Cutscene
    /// <summary>
    /// An 8-second shot, then on-foot control with the city map restored. It opens level 10 and is
    /// also the last stage of task 10.
    /// </summary>
    IEnumerator cutscene_5()
    {
        Cutscene_level_1[4].SetActive(true);
        Cutscene_level_1[4].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(8f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[4].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        Cutscene_level_1[4].SetActive(false);
        thirdPersonPlayer.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayerCam.SetActive(true);
        CityMap.SetActive(true);
    }
    #endregion

    #region Level 7 and 8 Cutscenes
    /// <summary>
    /// A 5-second shot, then on-foot control. Used for level 11.
    /// </summary>
    IEnumerator cutscene_7()
    {
        Cutscene_level_1[6].SetActive(true);
        Cutscene_level_1[6].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[6].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        Cutscene_level_1[6].SetActive(false);
        thirdPersonPlayer.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayerCam.SetActive(true);
    }
    /// <summary>
    /// Closing cutscene for task 11. The overlay is switched back on right after the complete
    /// dialog is raised and is left on.
    /// </summary>
    IEnumerator cutscene_8()
    {
        Cutscene_level_1[7].SetActive(true);
        Cutscene_level_1[7].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(4f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        level_complete_dailoug();
        fadeToBlack.SetActive(true);
        Cutscene_level_1[7].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        Cutscene_level_1[7].SetActive(false);
    }
    #endregion

    #region Level 9 Cutscene
    /// <summary>
    /// A 12-second shot, then on-foot control with the city map restored. Used for level 8.
    /// </summary>
    IEnumerator cutscene_9()
    {
        Cutscene_level_1[8].SetActive(true);
        Cutscene_level_1[8].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(12f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[8].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        Cutscene_level_1[8].SetActive(false);
        thirdPersonPlayer.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayerCam.SetActive(true);
        CityMap.SetActive(true);
    }
    #endregion
    #region Level 10 Cutscene
    /// <summary>
    /// Closing cutscene for task 8. It calls level_complete_dailoug after the one its caller
    /// already made, so the guard flag turns this call into a no-op.
    /// </summary>
    IEnumerator cutscene_10()
    {
        Cutscene_level_1[9].SetActive(true);
        Cutscene_level_1[9].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(6f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        level_complete_dailoug();
        fadeToBlack.SetActive(true);
        Cutscene_level_1[9].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        Cutscene_level_1[9].SetActive(false);
    }
    #endregion

    #region Level 8 cutscene

    /// <summary>
    /// Opening for level 9. Besides the usual handover it switches on the player's child at index 8
    /// before loading third-person controls.
    /// </summary>
    IEnumerator cutscene8_1()
    {
        Cutscene_level_1[10].SetActive(true);
        Cutscene_level_1[10].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(8f);
        Debug.Log("coming");
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);

        fadeToBlack.SetActive(false);
        Cutscene_level_1[10].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        Cutscene_level_1[10].SetActive(false);
        CityMap.SetActive(true);
        thirdPersonPlayer.SetActive(true);
        thirdPersonPlayer.transform.GetChild(8).gameObject.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayerCam.SetActive(true);
    }

    #endregion
    #region Level 9 Cutscene
    /// <summary>
    /// Closing cutscene for task 9. It raises the complete dialog 4 seconds in, then covers the
    /// screen 2 seconds later and removes the cutscene root.
    /// </summary>
    IEnumerator cutscene8_2()
    {
        Cutscene_level_1[11].SetActive(true);
        Cutscene_level_1[11].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        level_complete_dailoug();
        yield return new WaitForSeconds(2);
        fadeToBlack.SetActive(true);
        Cutscene_level_1[11].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        Cutscene_level_1[11].SetActive(false);
    }
    #endregion
    #region Level 10 Cutscene
    /// <summary>
    /// Opening for level 7. It hands control to thirdPersonPlayer2 but activates
    /// thirdPersonPlayerCam, and it does not switch off the cutscene's child 0 before disabling its
    /// root.
    /// </summary>
    IEnumerator cutscene9_1()
    {
        Cutscene_level_1[12].SetActive(true);
        Cutscene_level_1[12].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[12].SetActive(false);
        thirdPersonPlayer2.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayerCam.SetActive(true);
    }
    #endregion

    #region Level 11 Cutscene
    /// <summary>
    /// Opening for level 4. After a 1.6-second shot and a one-second flash it waits 2 more seconds,
    /// then restores the city map and on-foot control.
    /// </summary>
    IEnumerator cutscene10_1()
    {
        Cutscene_level_1[13].SetActive(true);
        Cutscene_level_1[13].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1.6f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        yield return new WaitForSeconds(2);
        {
            CityMap.SetActive(true);
            Cutscene_level_1[13].SetActive(false);
            thirdPersonPlayer.SetActive(true);
            loadThirdPersonControls();
            thirdPersonPlayerCam.SetActive(true);
        }
    }
    /// <summary>
    /// Closing cutscene for task 4, run after the timer is hidden. It leaves both the overlay and
    /// cutscene root 14 active as the complete dialog appears.
    /// </summary>
    IEnumerator cutscene10_2()
    {
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        Cutscene_level_1[14].SetActive(true);
        Cutscene_level_1[14].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        yield return new WaitForSeconds(2);
        fadeToBlack.SetActive(true);
        level_complete_dailoug();
    }
    #endregion

    #region Level 12 Cutscene
    /// <summary>
    /// Opening for level 2. It activates thirdPersonPlayer2 with thirdPersonPlayerCam, disabling
    /// the cutscene root before loading the controls.
    /// </summary>
    IEnumerator cutscene11_1()
    {
        Cutscene_level_1[15].SetActive(true);
        Cutscene_level_1[15].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        fadeToBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        fadeToBlack.SetActive(false);
        thirdPersonPlayer2.SetActive(true);
        thirdPersonPlayerCam.SetActive(true);
        Cutscene_level_1[15].SetActive(false);
        loadThirdPersonControls();
    }
    #endregion

    #region Level13 Cutscenes
    /// <summary>
    /// Opening for level 12. Shot changes happen inside initFadeToBlack's covered phase: child 0
    /// switches off as the first fade starts, child 2 appears 2 seconds later, and control returns
    /// one second into the second fade while the overlay is still up.
    /// </summary>
    IEnumerator OpeningCutSceneChildFinding()
    {
        Cutscene_level_1[16].SetActive(true);
        Cutscene_level_1[16].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        Cutscene_level_1[16].gameObject.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        StartCoroutine(initFadeToBlack(1));
        Cutscene_level_1[16].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        Cutscene_level_1[16].gameObject.transform.GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        StartCoroutine(initFadeToBlack(1));
        yield return new WaitForSeconds(1f);
        thirdPersonPlayer.SetActive(true);
        thirdPersonPlayerCam.SetActive(true);
        Cutscene_level_1[16].SetActive(false);
        CityMap.SetActive(true);
        loadThirdPersonControls();
    }

    /// <summary>
    /// Started by task 12. The cutscene root is activated again after the fade's 2-second wait
    /// before its first shot is shown, and the level completes 3 seconds after that.
    /// </summary>
    IEnumerator ClosingCutSceneChildFinding()
    {
        Cutscene_level_1[17].SetActive(true);
        StartCoroutine(initFadeToBlack(1));
        yield return new WaitForSeconds(2f);
        Cutscene_level_1[17].SetActive(true);
        Cutscene_level_1[17].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        fadeToBlack.SetActive(true);
        level_complete_dailoug();
    }
    #endregion

    /// <summary>
    /// Activates the last child of the current level root. The root must have at least one child,
    /// since an empty root would make GetChild receive -1.
    /// </summary>
    public void enableLevelCompleteTrigger()
    {
        totalLevels[selectedLevel_Prefs].transform.GetChild(totalLevels[selectedLevel_Prefs].transform.childCount - 1).gameObject.SetActive(true);
    }
    #region clothSetterClothHandling
    /// <summary>
    /// The two cloth handlers are mirror images. Each enables one outfit object, disables the other
    /// and points the shared pants material at the matching texture.
    /// </summary>
    public void civilClothesHandler()
    {
        civilClothes.SetActive(true);
        fireFighterClothes.SetActive(false);
        pantsMaterial.mainTexture = civilClothes_tex;
    }
    public void fireFighterClothesHandler()
    {
        civilClothes.SetActive(false);
        fireFighterClothes.SetActive(true);
        pantsMaterial.mainTexture = firefighterClothes_tex;
    }
    #endregion

    #region actionButtonHnadling
    /// <summary>
    /// Each of these three coroutines only waits one second and changes nothing.
    /// </summary>
    public IEnumerator ActionButtonTokenOn ()
    {
        yield return new WaitForSeconds(1);
    }
    public IEnumerator ActionButtonBillOn()
    {
        yield return new WaitForSeconds(1);
    }
    public IEnumerator ActionButtonAtmOn()
    {
        yield return new WaitForSeconds(1);
    }
    #endregion
    #region Hose&VanControlHandling
    /// <summary>
    /// A value of 1 shows the overlay, holds it for 2 seconds, then starts the -1 path. The -1 path
    /// sets the animator's fadeToBlack bool and hides the overlay 2 seconds later. A full fade
    /// started with 1 therefore covers about 4 seconds, and any other argument does nothing. The
    /// exact float comparisons work because callers pass the literals 1 and -1.
    /// </summary>
    public IEnumerator initFadeToBlack(float animSpeed)
    {
        //init the fade to black
        if (animSpeed == 1f)
        {
            fadeToBlack.SetActive(true);
            yield return new WaitForSeconds(2);
            StartCoroutine(initFadeToBlack(-1f));
        }
        else if (animSpeed == -1f)
        {
            fadeToBlack.GetComponent<Animator>().SetBool("fadeToBlack",true);
            yield return new WaitForSeconds(2);
            fadeToBlack.SetActive(false);
        }
    }

    /// <summary>
    /// Freezes joystick movement and hides only gp_3. showAllControls undoes both, but unfreezes
    /// the joystick only when thirdPersonControl is assigned.
    /// </summary>
    public void hideAllControls()
    {
        joystick.stopMovement = true;
        gp_3.SetActive(false);
    }
    public void showAllControls()
    {
        if (thirdPersonControl)
            joystick.stopMovement = false;
        gp_3.SetActive(true);
    }

    /// <summary>
    /// Vehicle and third-person control sets are kept mutually exclusive. Entering the car freezes
    /// the on-foot joystick, and leaving it releases the joystick again.
    /// </summary>
    public void loadCarControls()
    {
        joystick.stopMovement = true;
        vehicleControls.SetActive(true);
        thirdPersonControl.SetActive(false);
    }

    public void loadThirdPersonControls()
    {
        joystick.stopMovement = false;
        vehicleControls.SetActive(false);
        thirdPersonControl.SetActive(true);
    }

#endregion

#region loadingScreenHandler
    /// <summary>
    /// The loading screen stays up for 2 seconds of scaled time, Awake having just set the time
    /// scale to 1. The level objective is filled in and shown only after it closes.
    /// </summary>
    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2);
        loadingScreenObject.SetActive(false);
        initializeObjective_Text();
    }
    /// <summary>
    /// Uses selectedLevel_Prefs - 1, so level 1 reads objectiveText[0]. A stored level of 0 would
    /// fall outside the array.
    /// </summary>
    void initializeObjective_Text()
    {
        objective_text(objectiveText[selectedLevel_Prefs - 1]);
        objective_dailoug.SetActive(true);
    }
    #endregion

    #region backButtonHandlingAndTestButtons
    /// <summary>
    /// KeyCode.Escape also reports the Android back button, so both open the pause dialog.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause_game_play();
        }
        if (level_complete_test)
        {
            level_complete_test = false;
            level_complete_dailoug();
        }
        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug();
        }
        if (sprayingWater)
        {
            // Recomputed every frame so the hose keeps facing the fire as the character moves.
            hoseInHand_Person.transform.LookAt(fireInLevels[selectedLevel_Prefs].transform.position);
        }
    }
    #endregion

    #region rateUsButton
    /// <summary>
    /// Plays a click if the sound manager exists, logs the event, then opens the rate-us link
    /// supplied by the ad SDK.
    /// </summary>
    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        ConsoliGSSUtills.log("User Rated from Gameplay");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    #endregion

    #region enable disable all gameplay buttons

    /// <summary>
    /// Hide and show act on all three buttons together, with no per-button state kept.
    /// </summary>
    public void hide_all_game_play_buttons()
    {
        gp_1.SetActive(false);
        gp_2.SetActive(false);
        gp_3.SetActive(false);
    }


    public void show_all_game_play_buttons()
    {
        gp_1.SetActive(true);
        gp_2.SetActive(true);
        gp_3.SetActive(true);
    }

    #endregion

    #region objective_text

    /// <summary>
    /// Assumes the dialog's child 1 has a first child carrying a UI Text component.
    /// </summary>
    void objective_text(string temp)
    {
        objective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = temp;
    }

    /// <summary>
    /// Uses the same child path as objective_text, but on the secondary dialog and with the text
    /// taken from secObjective[temp].
    /// </summary>
    void objective_textSec(int temp)
    {
        secObjective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = secObjective[temp];
    }
    /// <summary>
    /// Delays the pop-up by 2 seconds of scaled time.
    /// </summary>
    public void SecObjecPopup()
    {
        StartCoroutine(delayedPopUp());
    }
    /// <summary>
    /// The text comes from the current level root's SecondaryObjective_Assign at its indexNum. With
    /// three objectives and indexNum starting at 0, successive pop-ups read entries 0, 1, 2 and
    /// then 2 again.
    /// </summary>
    IEnumerator delayedPopUp()
    {
        yield return new WaitForSeconds(2f);
        secObjective_dailoug.SetActive(true);
        secObjective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>().text= totalLevels[selectedLevel_Prefs].GetComponent<SecondaryObjective_Assign>().objectives[totalLevels[selectedLevel_Prefs].GetComponent<SecondaryObjective_Assign>().indexNum];
        // The index only advances while another objective follows, so later pop-ups show the last.
        if (totalLevels[selectedLevel_Prefs].GetComponent<SecondaryObjective_Assign>().indexNum< totalLevels[selectedLevel_Prefs].GetComponent<SecondaryObjective_Assign>().objectives.Length - 1)
        {
            totalLevels[selectedLevel_Prefs].GetComponent<SecondaryObjective_Assign>().indexNum++;
        }    
    }
    /// <summary>
    /// The dialog is activated before its text is written. temp must be a valid secObjective index.
    /// </summary>
    public void openSecondaryObjective(int temp)
    {
        secObjective_dailoug.SetActive(true);
        objective_textSec(temp);
    }
    #endregion

    #region ok_button_objective_popup

    /// <summary>
    /// Maps the level to its opening cutscene: 1 uses cutscene_1, 2 cutscene11_1, 3 cutscene_2, 4
    /// cutscene10_1, 5 cutscene_3, 7 cutscene9_1, 8 cutscene_9, 9 cutscene8_1, 10 cutscene_5, 11
    /// cutscene_7 and 12 OpeningCutSceneChildFinding. Levels 6 and 13 start none because
    /// loadNextLevel already gave them control. The gameplay buttons reappear 2 seconds later in
    /// every case.
    /// </summary>
    public void Ok_dailoug_pressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        objective_dailoug.SetActive(false);

        //lvl 1
        if (selectedLevel_Prefs == 1)
        { 
            StartCoroutine(cutscene_1());
        }

        //lvl 2
        if (selectedLevel_Prefs == 2)
        {
            StartCoroutine(cutscene11_1());
        }

        //lvl 3
        if (selectedLevel_Prefs == 3)
        {
            StartCoroutine(cutscene_2());
        }

        //lvl 4
        if (selectedLevel_Prefs == 4)
        {
            StartCoroutine(cutscene10_1());
        }

        //lvl 5
        if (selectedLevel_Prefs == 5)
        {
            // This if opens the else-if chain that runs through level 12. Levels 1 to 4 are
            // checked by separate if statements before it.
            StartCoroutine(cutscene_3());
        }

        //lvl7
        else if (selectedLevel_Prefs == 7)
        {
            StartCoroutine(cutscene9_1());
        }

        //lvl8
        else if (selectedLevel_Prefs == 8)
        {
            StartCoroutine(cutscene_9());
        }

        //lvl9
        else if (selectedLevel_Prefs == 9)
        {
            StartCoroutine(cutscene8_1());
        }

        //lvl 10
        else if (selectedLevel_Prefs == 10)
        {
            StartCoroutine(cutscene_5());
        }

        //lvl 11
        else if (selectedLevel_Prefs == 11)
        {
            StartCoroutine(cutscene_7());
        }
        else if (selectedLevel_Prefs == 12)
        {
            StartCoroutine(OpeningCutSceneChildFinding());
        }

        // When the sound manager exists, the click sound plays a second time here.
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        StartCoroutine(disable_game_play_buttons_on_start(2f));
    }

    /// <summary>
    /// Closes the secondary dialog, unfreezes the joystick and re-enables its parent object, then
    /// prepares the level's next phase. This setup runs again each time the dialog is dismissed. In
    /// level 3, for example, every dismissal spawns the fire truck again and resets TimerVal to
    /// 155.
    /// </summary>
    public void Ok_dailoug_pressedSec()
    {
        Tempcamera.SetActive(false);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        secObjective_dailoug.SetActive(false);
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        gsh.joystick.stopMovement = false;
        gsh.joystick.transform.parent.gameObject.SetActive(true);

        //lvl 2 init
        if (selectedLevel_Prefs == 2)
        {
            // Level 2 gets a fade and the quiz canvas instead of a timer.
            StartCoroutine(initFadeToBlack(1));
            mQuizCanvas.SetActive(true);
        }

        //lvl 3
        else if (selectedLevel_Prefs == 3)
        {
            playerFireTruck.SetActive(true);
            playerTruckEnter.SetActive(true);
            // Each timed level sets TimerVal before activating timerBg. Level 1 gets no timer, and
            // level 6 starts at 400, the largest value here.
            timerBg.GetComponent<TimeScript>().TimerVal = 155;
            timerBg.SetActive(true);
        }

        //lvl 4
        else if (selectedLevel_Prefs == 4)
        {
            playerCar.SetActive(true);
            playerCarEnter.SetActive(true);
            timerBg.GetComponent<TimeScript>().TimerVal = 30;
            timerBg.SetActive(true);
        }

        //lvl 5
        else if (selectedLevel_Prefs == 5)
        {
            playerCar.SetActive(true);
            playerCarEnter.SetActive(true);
            timerBg.GetComponent<TimeScript>().TimerVal = 200;
            timerBg.SetActive(true);
        }

        //lvl 6
        else if (selectedLevel_Prefs == 6)
        {
            timerBg.GetComponent<TimeScript>().TimerVal = 400;
            timerBg.SetActive(true);
        }

        //lvl7
        else if (selectedLevel_Prefs == 7)
        {
            playerCar.SetActive(true);
            playerCarEnter.SetActive(true);
            timerBg.GetComponent<TimeScript>().TimerVal = 150;
            timerBg.SetActive(true);
        }
        //lvl8
        else if (selectedLevel_Prefs == 8)
        {
            timerBg.GetComponent<TimeScript>().TimerVal = 300;
            timerBg.SetActive(true);
        }

        //lvl9
        else if (selectedLevel_Prefs == 9)
        {
            playerCar.SetActive(true);
            playerCarEnter.SetActive(true);
            timerBg.GetComponent<TimeScript>().TimerVal = 200;
            timerBg.SetActive(true);
        }

        //lvl 10
        else if (selectedLevel_Prefs == 10)
        {
            timerBg.GetComponent<TimeScript>().TimerVal = 300;
            timerBg.SetActive(true);
        }

        //lvl 11
        else if (selectedLevel_Prefs == 11)
        {
            timerBg.GetComponent<TimeScript>().TimerVal = 300;
            timerBg.SetActive(true);
        }
        else if (selectedLevel_Prefs == 12)
        {
            timerBg.GetComponent<TimeScript>().TimerVal = 100;
            timerBg.SetActive(true);
        }
        else if (selectedLevel_Prefs == 13)
        {
            timerBg.GetComponent<TimeScript>().TimerVal = 100;
            timerBg.SetActive(true);
        }
    }

    /// <summary>
    /// Despite its parameter name, it waits disable_time and then shows all three gameplay buttons.
    /// </summary>
    IEnumerator disable_game_play_buttons_on_start(float disable_time)
    {
        yield return new WaitForSeconds(disable_time);

        show_all_game_play_buttons();
    }

    #endregion

    #region pause_game_play_button_functions

    /// <summary>
    /// The coroutine is started by name so resume_game_play can stop it by name. Buttons are hidden
    /// only when thirdPersonPlayer is not active in the hierarchy, mirroring the check on resume.
    /// </summary>
    public void pause_game_play()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Stop();
        }

        if (!thirdPersonPlayer.activeInHierarchy)
        {
            hide_all_game_play_buttons();
        }

        StartCoroutine("delayedTimeScaler_Pause");

        pause_dailoug.SetActive(true);
    }

    /// <summary>
    /// The dialog is already up when this waits 0.5 seconds, requests interstitial 3, then sets the
    /// time scale near zero. At 0.0000001 a one-second scaled wait would last about ten million
    /// real seconds, so gameplay is effectively halted.
    /// </summary>
    IEnumerator delayedTimeScaler_Pause()
    {
        yield return new WaitForSeconds(0.5f);
       
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        ConsoliGSSUtills.showAd(3);
        Time.timeScale = 0.0000001f;
    }

    public void resume_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Resume();
        }

        // Shows the buttons under the same condition that hid them in pause_game_play.
        if (!thirdPersonPlayer.activeInHierarchy)
        {
            show_all_game_play_buttons();
        }

        // timeScale goes back to 1 here. A 0.5-second pause delay still pending is stopped, so it
        // cannot set the near-zero value afterwards.
        StopCoroutine("delayedTimeScaler_Pause");
        Time.timeScale = 1;

        pause_dailoug.SetActive(false);
    }

    /// <summary>
    /// The time scale is restored before reloading, because it carries over into the freshly loaded
    /// scene.
    /// </summary>
    public void restart_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Sets the ChartBoastPart key to 1, restores the time scale and loads the scene at build index
    /// 1.
    /// </summary>
    public void home()
    {
        PlayerPrefs.SetInt("ChartBoastPart", 1);

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Dismissing the rate prompt re-shows the level complete dialog that sits under it.
    /// </summary>
    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rate_us_dialoug.SetActive(false);
        level_complete.SetActive(true);
    }
    #endregion

    #region level complete or Failed

    /// <summary>
    /// Runs once per scene thanks to the shared guard. It logs and plays the fail sound, shows the
    /// dialog, and deactivates the level root so its content stops. It then disables the sound
    /// manager's AudioListener and freezes time after one second.
    /// </summary>
    public void level_fail_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            ConsoliGSSUtills.logScreen("User Failed LevelNo : " + selectedLevel_Prefs);
            level_complete_or_fail_event = true;

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
            }

            Handheld.Vibrate();
            level_fail.SetActive(true);
            totalLevels[selectedLevel_Prefs].SetActive(false);

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            }

            StartCoroutine(delayedTimeScaler_CompleteFail());

        }
    }

    /// <summary>
    /// Defers completion by 0.1 seconds of scaled time, then goes through the same guarded path.
    /// </summary>
    public void level_complete_dailoug_delay()
    {
        StartCoroutine(level_comp_call());
    }

    IEnumerator level_comp_call()
    {
        yield return new WaitForSeconds(0.1f);
        level_complete_dailoug();
    }

    /// <summary>
    /// The next level unlocks only when the stored selected level equals the stored highest
    /// unlocked level. With unlockLevel at 4, finishing level 4 raises it to 5, while replaying
    /// level 2 leaves it at 4. Both values are read from PlayerPrefs, not from the fields.
    /// </summary>
    public void level_complete_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            ConsoliGSSUtills.logScreen("User Completed LevelNo : " + selectedLevel_Prefs);

            if (PlayerPrefs.GetInt("Selected_level", 1) == PlayerPrefs.GetInt("unlockLevel", 1))
            {
                PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
                unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);
            }
            Handheld.Vibrate();
            Debug.Log("Inlevdialog");
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
            }


            // The rate prompt appears once ever, on the first completion of level 3, and is
            // stacked together with the complete dialog.
            if (PlayerPrefs.GetInt("Selected_level", 1) == 3 && PlayerPrefs.GetInt("rateDialoug_show") != 1)
            {
                PlayerPrefs.SetInt("rateDialoug_show", 1);
                rate_us_dialoug.SetActive(true);
            }

            level_complete.SetActive(true);

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            }
            totalLevels[selectedLevel_Prefs].SetActive(false);
            StartCoroutine(delayedTimeScaler_CompleteFail());
        }
    }
    /// <summary>
    /// The one-second wait lets the complete or fail dialog and its sound start before time is
    /// frozen and interstitial 2 is requested.
    /// </summary>
    IEnumerator delayedTimeScaler_CompleteFail()
    {
        yield return new WaitForSeconds(1f);
        Time.timeScale = 0.0000001f;
        showAds();
    }

    /// <summary>
    /// When the sound manager exists, the click plays twice and the complete or fail sound is
    /// stopped. The method then stores "Coming_From_GP" as "Yes" and loads the scene at build index
    /// 1 without changing the time scale.
    /// </summary>
    public void next_button_pressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
        }
        PlayerPrefs.SetString("Coming_From_GP", "Yes");
        SceneManager.LoadScene(1);
    }

    #endregion

    #region Play_Siren_sound_button

    /// <summary>
    /// 1 enables this object's AudioSource and shows the siren-off button, and 0 does the reverse.
    /// Any other value is ignored.
    /// </summary>
    public void PlaySirenSound(int value)
    {
        if (value == 1)
        {
            this.GetComponent<AudioSource>().enabled = true;
            mSirenOn.SetActive(false);
            mSirenOff.SetActive(true);
        }
        if (value == 0)
        {
            this.GetComponent<AudioSource>().enabled = false;
            mSirenOn.SetActive(true);
            mSirenOff.SetActive(false);
        }       
    }

    #endregion

    #region show_ads_function

    /// <summary>
    /// Interstitial 2 is used after a completion or a failure, and interstitial 3 on pause.
    /// </summary>
    void showAds()
    {
        Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
        ConsoliGSSUtills.showAd(2);
    }

    #endregion
    #region Breakfast Handler 
    /// <summary>
    /// Toggles on the breakfast object's own active state. Hiding an active breakfast shows
    /// secondary objective 1. Showing it removes the stove copy and the crouch button and shows
    /// secondary objective 7.
    /// </summary>
    public void BreakfastHandler()
    {
        Debug.Log("I am Clicked");
        if (mBreakfast.activeSelf == true)
        {
            mBreakfast.SetActive(false);
            openSecondaryObjective(1);
        }
        else if(mBreakfast.activeSelf==false)
        {
            mBreakfast.SetActive(true);
            mBreakFastOnStove.SetActive(false);
            openSecondaryObjective(7);
            mCrouchBtn.SetActive(false);
        }
    }
    #endregion

    #region Eyescanner Coroutine
    /// <summary>
    /// Shows the eye scanner one second after the fade that task 7 starts alongside it.
    /// </summary>
    IEnumerator EyeScannerCoroutine()
    {
        yield return new WaitForSeconds(1);
        EyeScanner.SetActive(true);
    }
    #endregion
}
