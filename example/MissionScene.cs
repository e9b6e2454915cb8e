/*
 * Builds the mission scene in code for the engine to run when build index 2 loads: one Gameplay
 * object carries the handler script, and its fields are filled with screens that start inactive,
 * buttons wired to its methods, fourteen levels with spawns and fires, the player models,
 * vehicles, cutscenes and the keypad, scanner and quiz canvases. KeepSoundManager makes the sound
 * object that Mission creates before the load, apart from this build. Make, MakeButton, Dialog and
 * Trigger share the naming, parenting, activation and click wiring, and Named makes assets that
 * carry only a name. The order matters where a later step reads a field an earlier step set, as
 * with the triggers at the end.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the mission scene (build index 2) as the engine would load it. Each object that a script
/// field holds is named after that field; a button is named after the method it calls.
/// </summary>
public static class MissionScene
{
    /// <summary>
    /// Must equal the index Mission registers and loads, or the load leaves an empty scene.
    /// </summary>
    public const int BuildIndex = 2;
    /// <summary>
    /// Levels Level0 to Level13; fireInLevels has one entry per level.
    /// </summary>
    public const int LevelCount = 14;

    /// <summary>
    /// The sound manager that the menu scene leaves behind.
    /// </summary>
    public static SoundManager_Script KeepSoundManager()
    {
        GameObject go = new GameObject("SoundManager");
        // The listener sits on the object that outlives the load, not on anything the scene
        // builds.
        go.AddComponent<AudioListener>();
        SoundManager_Script sound = go.AddComponent<SoundManager_Script>();
        // Music and effects get separate child sources, so stopping one leaves the other playing.
        sound.musicSource = Make("musicSource", go).AddComponent<AudioSource>();
        sound.effectsSource = Make("effectsSource", go).AddComponent<AudioSource>();
        sound.gpSound = Named<AudioClip>("gpSound");
        sound.levelFail = Named<AudioClip>("levelFail");
        sound.levelComplete = Named<AudioClip>("levelComplete");
        sound.buttonClick = Named<AudioClip>("buttonClick");
        return sound;
    }

    public static void Build()
    {
        GameObject gameplay = new GameObject("Gameplay");
        // Disabled from the start, so show reports "disabled, clip siren" until something enables
        // it.
        AudioSource siren = gameplay.AddComponent<AudioSource>();
        siren.clip = Named<AudioClip>("siren");
        siren.enabled = false;
        Gameplay_Script_Handler h = gameplay.AddComponent<Gameplay_Script_Handler>();

        // Thirteen strings, index 0 holding "Level 1 objective"; secObjective below holds eleven,
        // at indexes 0 to 10.
        h.objectiveText = Enumerable.Range(1, 13).Select(i => "Level " + i + " objective").ToArray();
        h.secObjective = Enumerable.Range(0, 11).Select(i => "Secondary objective " + i).ToArray();
        // The OK button is named after the handler method it calls, so "click Ok_dailoug_pressed"
        // closes this dialog.
        h.objective_dailoug = Dialog("objective_dailoug", "Ok_dailoug_pressed", h.Ok_dailoug_pressed);
        h.secObjective_dailoug = Dialog("secObjective_dailoug", "Ok_dailoug_pressedSec", h.Ok_dailoug_pressedSec);

        // Roots made with active false stay off until a script turns them on, and so do the
        // buttons under them.
        h.gp_1 = Make("gp_1", null, false);
        MakeButton("pause_game_play", h.gp_1, h.pause_game_play);
        h.gp_2 = Make("gp_2", null, false);
        h.gp_3 = Make("gp_3", null, false);
        h.loadingScreenObject = Make("loadingScreenObject", null, false);
        h.pause_dailoug = Make("pause_dailoug", null, false);
        MakeButton("resume_game_play", h.pause_dailoug, h.resume_game_play);
        MakeButton("restart_game_play", h.pause_dailoug, h.restart_game_play);
        MakeButton("home", h.pause_dailoug, h.home);
        h.level_fail = Make("level_fail", null, false);
        // Second buttons of the same names as under pause_dailoug; a tap reaches only the one
        // whose dialog is active.
        MakeButton("restart_game_play", h.level_fail, h.restart_game_play);
        MakeButton("home", h.level_fail, h.home);
        h.level_complete = Make("level_complete", null, false);
        MakeButton("next_button_pressed", h.level_complete, h.next_button_pressed);
        h.Recievetoken = Make("Recievetoken", null, false);
        h.rate_us_dialoug = Make("rate_us_dialoug", null, false);
        MakeButton("rateUSButton", h.rate_us_dialoug, h.rateUSButton);
        MakeButton("not_now_rate", h.rate_us_dialoug, h.not_now_rate);

        // The parent stays active while each level under it starts inactive.
        h.totalLevels_Parent = Make("totalLevels_Parent");
        h.fireInLevels = new GameObject[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            GameObject level = Make("Level" + i, h.totalLevels_Parent, false);
            // Levels lie 100 apart on x: Level3 at (300, 0, 0), its VehicleSpawn at (300, 0, 10),
            // PlayerSpawn at (305, 0, 0) and Fire at (320, 0, 20).
            Vector3 at = new Vector3(100 * i, 0, 0);
            level.transform.position = at;
            Make("VehicleSpawn", level).transform.position = at + new Vector3(0, 0, 10);
            Make("PlayerSpawn", level).transform.position = at + new Vector3(5, 0, 0);
            h.fireInLevels[i] = Make("Fire", level);
            h.fireInLevels[i].transform.position = at + new Vector3(20, 0, 20);
            // Tagged and given a radius-2 collider so something can detect the fire by tag and by
            // hit.
            h.fireInLevels[i].tag = "Fire";
            h.fireInLevels[i].AddComponent<Collider>().radius = 2;
            // Every level gets its own two secondary objective strings.
            level.AddComponent<SecondaryObjective_Assign>().objectives = new[] { "Level " + i + " secondary objective 1", "Level " + i + " secondary objective 2" };
            // Starts inactive like its level, so it can't be entered until turned on.
            Make("CompleteTrigger", level, false).AddComponent<Collider>();
        }

        h.CityMap = Make("CityMap");
        h.fadeToBlack = Make("fadeToBlack", null, false);
        h.fadeToBlack.AddComponent<Animator>();
        h.vehicleControls = Make("vehicleControls", null, false);
        h.thirdPersonControl = Make("thirdPersonControl", null, false);
        h.thirdPersonPlayerCam = Make("thirdPersonPlayerCam", null, false);
        h.vehicleCam = Make("vehicleCam", null, false);
        h.thirdPersonPlayer = Make("thirdPersonPlayer", null, false);
        // Nine child models, 0 to 7 active and 8 inactive, under a parent that starts inactive.
        for (int i = 0; i < 9; i++)
            Make("thirdPersonPlayer_" + i, h.thirdPersonPlayer, i < 8);
        // The Player tag and this collider are what Mission's enter command hands to
        // OnTriggerEnter.
        h.thirdPersonPlayer.tag = "Player";
        h.thirdPersonPlayer.AddComponent<Collider>();
        h.thirdPersonPlayer2 = Make("thirdPersonPlayer2", null, false);
        h.thirdPersonPlayer2Cam = Make("thirdPersonPlayer2Cam", null, false);
        h.playerCar = Make("playerCar", null, false);
        h.playerVan = Make("playerVan", null, false);
        h.playerFireTruck = Make("playerFireTruck", null, false);
        h.playerCarEnter = Make("playerCarEnter", null, false);
        h.playerTruckEnter = Make("playerTruckEnter", null, false);
        h.PlayerVanEnter = Make("PlayerVanEnter", null, false);
        h.fireFighterClothes = Make("fireFighterClothes");
        h.civilClothes = Make("civilClothes", null, false);
        h.civilClothes_tex = Named<Texture>("civilClothes_tex");
        h.firefighterClothes_tex = Named<Texture>("firefighterClothes_tex");
        h.pantsMaterial = Named<Material>("pantsMaterial");
        // The pants start with the firefighter texture, matching fireFighterClothes active and
        // civilClothes inactive.
        h.pantsMaterial.mainTexture = h.firefighterClothes_tex;

        h.timerBg = Make("timerBg", null, false);
        // TimeScript reads the Text on its own object each Update, so the Text is added to the
        // same object; timerBg starts inactive, so the countdown runs only once timerBg is turned
        // on.
        h.mTimerScript = h.timerBg.AddComponent<TimeScript>();
        h.timerBg.AddComponent<Text>();

        GameObject joystickParent = Make("joystickParent");
        // The stick is a child of its own active parent.
        h.joystick = Make("joystick", joystickParent).AddComponent<InvectorJoystick>();
        h.imageParent = Make("imageParent").AddComponent<Image>();
        h.imageFiller = Make("imageFiller").AddComponent<Image>();
        h.VaultDoor = Make("VaultDoor");
        h.VaultRoundDoor = Make("VaultRoundDoor");
        h.Gangster_car = Make("Gangster_car");
        h.Tempcamera = Make("Tempcamera");
        // Eighteen inactive cutscenes, each with three inactive shots named Cutscene{i}_Shot{s}.
        h.Cutscene_level_1 = new GameObject[18];
        for (int i = 0; i < h.Cutscene_level_1.Length; i++)
        {
            h.Cutscene_level_1[i] = Make("Cutscene" + i, null, false);
            for (int shot = 0; shot < 3; shot++)
                Make("Cutscene" + i + "_Shot" + shot, h.Cutscene_level_1[i], false);
        }
        h.Protocol = Make("Protocol");
        h.Protocol_Detection_Script = h.Protocol.AddComponent<Protocol_Detection_Script>();
        // The lambdas pass 1 for on and 0 for off; only the on button starts active.
        h.mSirenOn = MakeButton("mSirenOn", null, () => h.PlaySirenSound(1)).gameObject;
        h.mSirenOff = MakeButton("mSirenOff", null, () => h.PlaySirenSound(0)).gameObject;
        h.mSirenOff.SetActive(false);
        h.mBreakfast = Make("mBreakfast");
        h.mBreakFastOnStove = Make("mBreakFastOnStove");
        h.mCrouchBtn = Make("mCrouchBtn", null, false);
        h.mThief = Make("mThief", null, false);
        MakeButton("BreakfastHandler", null, h.BreakfastHandler);

        // Must come before the triggers, since it sets h.ActionButton, which the first trigger
        // shows.
        BuildFireHose(h);
        h.KeypadCanvas = BuildKeypad();
        h.FingerScanner = BuildFingerScanner();
        h.EyeScanner = BuildEyeScanner();
        h.mQuizCanvas = BuildQuiz();
        // Each trigger is handed the object it shows; made earlier than the builders above, it
        // would get null.
        Trigger("ActionTrigger", h.ActionButton);
        Trigger("KeypadTrigger", h.KeypadCanvas);
        Trigger("FingerTrigger", h.FingerScanner);
    }

    #region Screens
    /// <summary>
    /// The action button hands the player the hose, as its click wired in the scene does; the hose
    /// stands above the levels, so its ray meets nothing on the way down to the level's fire, and
    /// reaches the fire of the farthest level.
    /// </summary>
    static void BuildFireHose(Gameplay_Script_Handler h)
    {
        // Water spraying is already set when the hose is first handed over.
        h.sprayingWater = true;
        h.hoseInHand_Person = Make("hoseInHand_Person", null, false);
        // From (0, 50, 0) the farthest fire, Level13's at (1320, 0, 20), is about 1321 away,
        // inside the 1500 ray.
        h.hoseInHand_Person.transform.position = new Vector3(0, 50, 0);
        h.hoseInHand_Person.AddComponent<FireHoseRaycast_Detector>().rayDistance = 1500;
        h.sprayWater = Make("sprayWater", null, false);
        h.ActionButton = MakeButton("ActionButton", null, () =>
        {
            h.hoseInHand_Person.SetActive(true);
            h.sprayWater.SetActive(true);
        }).gameObject;
        // Hidden at first; the click turns on the hose and the spray together.
        h.ActionButton.SetActive(false);
        h.fireSlider = Make("fireSlider").AddComponent<Slider>();
        // The fire bar starts full.
        h.fireSlider.value = 1;
    }

    static GameObject BuildKeypad()
    {
        GameObject canvas = Make("KeypadCanvas", null, false);
        KeyCodePress keypad = canvas.AddComponent<KeyCodePress>();
        // Entered, right and decoy codes are four digits each, matching arrayLength.
        keypad.keysPressed = new int[4];
        keypad.vaultkeyCode = new int[4];
        keypad.fakeKeyCodes_1 = new int[4];
        keypad.fakeKeyCodes_2 = new int[4];
        keypad.arrayLength = 4;
        keypad.keys = new Button[10];
        for (int i = 0; i < 10; i++)
        {
            // A copy per pass; capturing i itself would give every key the loop's final value, 10.
            int digit = i;
            Button key = MakeButton("Key" + i, canvas, () => keypad.keyCodePressed(digit));
            key.gameObject.AddComponent<AudioSource>().clip = Named<AudioClip>("click");
            Playsound click = key.gameObject.AddComponent<Playsound>();
            // Added after the digit listener, so the digit is entered before the click sound
            // plays.
            key.onClick.AddListener(click.Clicky);
            keypad.keys[i] = key;
        }
        keypad.confirmButton_Scene = MakeButton("Confirm", canvas, keypad.confirmButton);
        // Confirm starts unusable until something enables it.
        keypad.confirmButton_Scene.interactable = false;
        MakeButton("Cancel", canvas, keypad.flushMemory);
        // Three hint texts, Hint0 to Hint2.
        keypad.keyCodeHint = Enumerable.Range(0, 3).Select(i => Make("Hint" + i, canvas).AddComponent<Text>()).ToArray();
        keypad.textkeyCodeEnteredTextField = Make("CodeField", canvas).AddComponent<InputField>();
        keypad.CodeBox = Make("CodeBox", canvas).AddComponent<Image>();
        keypad.rightKeyCode = Make("rightKeyCode", canvas).AddComponent<AudioSource>();
        keypad.rightKeyCode.clip = Named<AudioClip>("right");
        keypad.wrongKeyCode = Make("wrongKeyCode", canvas).AddComponent<AudioSource>();
        keypad.wrongKeyCode.clip = Named<AudioClip>("wrong");
        return canvas;
    }

    static GameObject BuildFingerScanner()
    {
        GameObject scanner = Make("FingerScanner", null, false);
        FingerPrint_Handler finger = scanner.AddComponent<FingerPrint_Handler>();
        finger.maxFingerDetectors = 10;
        finger.upperLimit = 0;
        finger.lowerLimit = 3;
        finger.greenBar = Make("greenBar", scanner, false);
        finger.redLight = Make("redLight", scanner);
        finger.redLight.AddComponent<Image>();
        finger.accessButton = Make("accessButton", scanner, false);
        finger.accessButton.AddComponent<Image>();
        finger.fadedFinger = Make("fadedFinger", scanner).AddComponent<Image>();
        // The outline starts off, so show reports "outline off".
        finger.fadedFinger.gameObject.AddComponent<Outline>().enabled = false;
        finger.scanningText = Make("scanningText", scanner, false).AddComponent<Text>();
        finger.redOn = Named<Sprite>("redOn");
        finger.redOFF = Named<Sprite>("redOFF");
        finger.accessGranted = Named<Sprite>("accessGranted");
        finger.accessDenied = Named<Sprite>("accessDenied");
        return scanner;
    }

    static GameObject BuildEyeScanner()
    {
        GameObject scanner = Make("EyeScanner", null, false);
        EyeScanner_Handler eye = scanner.AddComponent<EyeScanner_Handler>();
        eye.randomAccessUpperLimit = 0;
        eye.randmoAccessLowerLimit = 4;
        // The scan button calls startScanner on the handler.
        eye.scannerButton = MakeButton("scannerButton", scanner, eye.startScanner).gameObject;
        eye.scannerBar = Make("scannerBar", scanner, false);
        eye.scanBlinker = Make("scanBlinker", scanner, false);
        Eye_BlinkEffect_Handler blink = eye.scanBlinker.AddComponent<Eye_BlinkEffect_Handler>();
        blink.lightOn_Off = eye.scanBlinker.AddComponent<Image>();
        blink.lightOn_Image = Named<Sprite>("lightOn");
        blink.lightOff_Image = Named<Sprite>("lightOff");
        blink.lightBlinkingDelay = 0.25f;
        eye.scannerLookAt = Make("scannerLookAt", scanner, false);
        eye.scanningEye = Make("scanningEye", scanner, false);
        eye.accessType = Make("accessType", scanner, false);
        eye.accessType.AddComponent<Image>();
        eye.accessGranted = Named<Sprite>("accessGranted");
        eye.accessDenied = Named<Sprite>("accessDenied");
        return scanner;
    }

    /// <summary>
    /// Three questions, each with a right and a wrong answer; the OK button runs ok_btn.
    /// </summary>
    static GameObject BuildQuiz()
    {
        GameObject canvas = Make("mQuizCanvas", null, false);
        // No listener yet and not interactable; one is added in the loop below.
        Button ok = MakeButton("ok_button", canvas, null);
        ok.interactable = false;
        for (int q = 1; q <= 3; q++)
        {
            // The question button has no listener and is shared by both of its answers as btn.
            Button question = MakeButton("Question" + q, canvas, null);
            question.gameObject.AddComponent<Image>();
            foreach (string kind in new[] { "Right", "Wrong" })
            {
                GameObject answer = Make("Answer" + q + kind, canvas);
                answer.AddComponent<Image>();
                CompareHomeWorkOptions option = answer.AddComponent<CompareHomeWorkOptions>();
                option.value = 1;
                // selectedValue equals value only for the Right answer.
                option.selectedValue = kind == "Right" ? 1 : 0;
                option.btn = question;
                option.btn2 = answer.AddComponent<Button>();
                option.btn2.onClick.AddListener(option.CompareClickedValues);
                option.correct = Named<Sprite>("correct");
                option.wrong = Named<Sprite>("wrong");
                option.Canavs = canvas;
                option.ok_button = ok.gameObject;
                // Only question 1's right answer hooks ok_btn, so a tap on OK runs it on that
                // option alone.
                if (q == 1 && kind == "Right")
                    ok.onClick.AddListener(option.ok_btn);
            }
        }
        return canvas;
    }
    #endregion

    #region Helpers
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Parenting comes before activation, so activeInHierarchy reflects the parent as soon as
        // the object is switched on.
        go.transform.SetParent(parent == null ? null : parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Assets are made in place, carrying only their name; nothing is loaded.
    /// </summary>
    static T Named<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // A null action leaves the button with no listener, as the quiz buttons use.
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A dialog: the button that closes it at child 0, its text at child 0 of child 1.
    /// </summary>
    static GameObject Dialog(string name, string okButton, UnityAction onOk)
    {
        // The order of the Make calls fixes the child indexes: the OK button first, then the panel
        // holding the text.
        GameObject dialog = Make(name, null, false);
        MakeButton(okButton, dialog, onOk);
        Make(name + "_text", Make(name + "_panel", dialog)).AddComponent<Text>();
        return dialog;
    }

    static void Trigger(string name, GameObject shows)
    {
        GameObject trigger = Make(name);
        // Placed 100 below the plane the levels lie in, at x and z 0.
        trigger.transform.position = new Vector3(0, -100, 0);
        trigger.AddComponent<Collider>();
        // The trigger's handler gets the object it is to show.
        trigger.AddComponent<ButtonHandlerAction>().ActionButton = shows;
    }
    #endregion
}
