/*
 * Central controller for a bowling game. A single instance survives scene loads and builds the
 * input bindings once in Start. Each Update turns input, pause changes and underwater-camera
 * changes into PlayMaker events, audio and screen effects. Game flow is driven by named events
 * sent to turnFlowFSM, and the public methods act as its callbacks: the ball lineup and its
 * remaining uses, per-player FrameManager and UI_Frames pairs, lane selection and scene loads,
 * pooled effects, saving and controller rumble. Each lane or title load runs NewGame before the
 * scene changes.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using InControl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

using Cinemachine;

using DG.Tweening;
using DG.Tweening.Plugins.Options;

using HauntedPSX.RenderPipelines.PSX.Runtime;



/// <summary>
/// States the turn flow can be in. In this class, PreGame lets input reset the lane, PreGame and
/// BallThrown are the only states where TogglePause works, and Transition blocks all input handling
/// in Update.
/// </summary>
[Serializable]
public enum GameState {
    PreGame,
    Ready,
    Aiming,
    BallThrown,
    TurnOver,
    FrameOver,
    GameOver,
    Tutorial_Ball,
    Transition,
    BallPower,
    ResetReady,
    EndReached,
    Nursery,
    Menu,
    Intro,
    Positioning
}
[Serializable]
public enum GameType {
    Super10,
    Mix10,
    Custom,
    Super100,
    Mega3,
    MAIN_GAME,
    BowlTen,
    LeaguePlay
}
[Serializable]
public enum GravityDirection {
    Down,
    Left,
    Up,
    Right
}
namespace PublicEnums { }

#region Game Manager
/// <summary>
/// When a scene holds a second GameManager, Awake destroys that copy, so data set on it in the
/// Inspector is lost and the first instance is kept.
/// </summary>
[Serializable]
public class GameManager : MonoBehaviour {
    private InputDevice inputDevice;
    public MyCharacterActions characterActions;

    /// <summary>
    /// Set by Awake on the first instance to wake up. The Instance getter also creates one on a new
    /// GameObject if none exists yet.
    /// </summary>
    private static GameManager instance;
    /// <summary>
    /// The fallback GameObject gets none of the Inspector references, so code that reaches this
    /// getter before a scene's GameManager wakes gets an instance without them.
    /// </summary>
    public static GameManager Instance {
        get {
            if (instance == null) {
                GameObject singletonObject = new GameObject("Game Manager");
                instance = singletonObject.AddComponent<GameManager>();
            }
            return instance;
        }
    }

    [Header("References")]
    public Cinemachine.CinemachineBrain cameraBrain;
    public RawImage renderTexImage;
    private RenderTexWobble rtWobble;

    public AudioManager audioManager;
    public LaneManager laneManager;
    public FrameManager frameManager;
    public List<FrameManager> frameManagerList;
    public GameObject frameManagerPrefab;
    public UI_Manager uiMenuManager;
    private MenuScript uiMenuScript;
    public UI_Frames uiFrames;
    public List<UI_Frames> uiFramesList;
    public GameObject uiFramesPrefab;

    public Transform uiFramesParent;

    public UI_Fades fadeManager;

    public TimerManager timerManager;
    public MainMenuAreaManager mainMenuAreaManager;
    public LaneMessageManager laneMessageManager;
    public UnlockManager unlockManager;
    public NurseryManager nurseryManager;
    public BallSelect BallSkinManager;
    public PauseMenu pauseMenuManager;

    public BallLaunchScript ballLauncher;
    public GameObject fallOutTrigger;
    public UI_PowerMeter powerMeter;
    public PlayMakerFSM turnFlowFSM;

    public GameObject ballGetObj, niceObj, perfectObj, okObj, missObj;

    
    

    /// <summary>
    /// Update and the pause and load coroutines read this state. WaitToLoadBufferScene and
    /// WaitToLoadTitle set it to Transition, which stops Update from handling input.
    /// </summary>
    public GameState currentState;
    public GameType CurrentGameType;
    public GravityDirection currentBallGravity = GravityDirection.Down;
    public Vector3 currentBallGravityVec = Vector3.down;

    //Ball Lineup
    [Header("Ball Lineup")]
    public BowlingBallScriptableObject defaultBall;
    public List<BowlingBallScriptableObject> ballLineup;
    /// <summary>
    /// Maps each ball in ballLineup to its remaining uses. Keys and lineup entries are added and
    /// removed together, so a ball in the lineup has a count here.
    /// </summary>
    public Dictionary<BowlingBallScriptableObject, int> ballDictionary;
    /// <summary>
    /// Position in ballLineup of the selected ball. Index 0 holds defaultBall after SetBallLoadout.
    /// </summary>
    public int ballIndex;
    /// <summary>
    /// LaunchBall resets ballIndex to this value after each throw, so with the default 0 the
    /// selection returns to defaultBall.
    /// </summary>
    public int ballIndexOverride = 0;

    public AudioClip sfxBallSelect;

    //Lane List
    [Header("Lane List")]
    public WorldDataScriptableObject[] worldList;
    public WorldDataScriptableObject currentWorld;
    public LaneDataScriptableObject currentLane;
    public List<LaneDataScriptableObject> laneList;
    public int laneIndex;

    //Skins
    [Header("HPSX Volume Settings")]
    public Volume globalHPSXVolume;
    private AccumulationMotionBlurVolume accumulationMotionBlurV;

    public SkinScriptableObject defaultSkin;
    public SkinScriptableObject[] multiplayerSkins;


    //Pools
    [Header("Pools")]
    public ObjectPool poolExplosion;
    public ObjectPool poolShockwave;

    //Cam Settings
    public bool paused;
    /// <summary>
    /// Update compares this with paused, and SetPause and SetUnpause copy paused into it. Setting
    /// paused from anywhere therefore takes effect on the next Update.
    /// </summary>
    [SerializeField] bool currentPaused;

    public bool camUnderwater;
    /// <summary>
    /// The value of camUnderwater on the last Update, so the underwater fade and audio run once per
    /// change and not every frame.
    /// </summary>
    private bool camWaterLast;
    public bool cinematicView;

    public bool tutorialActive;
    //Misc
    [Header("Misc")]
    public int playerCount;
    public int currentPlayer;

    public bool cheatsActive;
    public bool steamEnabled = true;

    public bool isDemo;

    public AudioClip underwaterClip;
    public float volumeUnderwater;
    public float pitchUnderwater;

    /// <summary>
    /// Sent to the active device through Vibrate on each Update. The DoRumble tweens animate it,
    /// scaled by rumbleMult.
    /// </summary>
    [Range(0, 1)]
    public float rumbleStrength = 0;

    public bool customMIDI;
    public bool darkMode;

    

    // Preview Launcher link:
    public PreviewLauncher previewLauncher;

    public float ballSelectVol = 0.5f;
    public float ballSelectPitch = 1f;

    #region Save Variables
    /// <summary>
    /// ES3 file name for the saved lane scores and the tutorial flag. ClearSave deletes this whole
    /// file.
    /// </summary>
    [Header("Save Data")]
    public string saveName = "Slot1.es3";
    #endregion

    /// <summary>
    /// If a GameManager already exists, Destroy removes the whole GameObject this copy sits on,
    /// along with any other components on it.
    /// </summary>
    private void Awake() {

        // If an instance of the GameManager already exists and it's not this one, destroy this one
        if (instance != null) {
            Destroy(gameObject);
        }
        else {
            // If this is the first instance of GameManager, set it as the instance
            instance = this;
        }
    }

    void OnDestroy()
    {
    }
    /// <summary>
    /// Runs once on the surviving instance. DontDestroyOnLoad keeps it, along with its coroutines
    /// and tweens, alive across SceneManager.LoadScene calls.
    /// </summary>
    private void Start() {

        
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = false;
        
        DontDestroyOnLoad(gameObject);

        // Some keys serve several actions, and each action sees the press. Space triggers Submit,
        // Launch and ActivateAbility, Escape triggers Cancel and Pause, and Action1 triggers
        // Submit, Launch and ActivateAbility.
        characterActions = new MyCharacterActions();

        characterActions.XLeft.AddDefaultBinding(Key.LeftArrow);
        characterActions.XLeft.AddDefaultBinding(Key.A);
        characterActions.XLeft.AddDefaultBinding(InputControlType.DPadLeft);
        characterActions.XLeft.AddDefaultBinding(InputControlType.LeftStickLeft);

        characterActions.XRight.AddDefaultBinding(Key.RightArrow);
        characterActions.XRight.AddDefaultBinding(Key.D);
        characterActions.XRight.AddDefaultBinding(InputControlType.DPadRight);
        characterActions.XRight.AddDefaultBinding(InputControlType.LeftStickRight);

        characterActions.YDown.AddDefaultBinding(Key.DownArrow);
        characterActions.YDown.AddDefaultBinding(Key.S);
        characterActions.YDown.AddDefaultBinding(InputControlType.DPadDown);
        characterActions.YDown.AddDefaultBinding(InputControlType.LeftStickDown);

        characterActions.YUp.AddDefaultBinding(Key.UpArrow);
        characterActions.YUp.AddDefaultBinding(Key.W);
        characterActions.YUp.AddDefaultBinding(InputControlType.DPadUp);
        characterActions.YUp.AddDefaultBinding(InputControlType.LeftStickUp);

        characterActions.RotateLeft.AddDefaultBinding(Key.Q);
        characterActions.RotateLeft.AddDefaultBinding(InputControlType.LeftBumper);

        characterActions.RotateRight.AddDefaultBinding(Key.E);
        characterActions.RotateRight.AddDefaultBinding(InputControlType.RightBumper);

        characterActions.XLeft2.AddDefaultBinding(InputControlType.RightStickLeft);
        characterActions.XLeft2.AddDefaultBinding(Key.J);

        characterActions.XRight2.AddDefaultBinding(InputControlType.RightStickRight);
        characterActions.XRight2.AddDefaultBinding(Key.L);

        characterActions.YDown2.AddDefaultBinding(InputControlType.RightStickDown);
        characterActions.YDown2.AddDefaultBinding(Key.K);

        characterActions.YUp2.AddDefaultBinding(InputControlType.RightStickUp);
        characterActions.YUp2.AddDefaultBinding(Key.I);

        characterActions.MouseLeft.AddDefaultBinding(Mouse.NegativeX);
        characterActions.MouseRight.AddDefaultBinding(Mouse.PositiveX);
        characterActions.MouseDown.AddDefaultBinding(Mouse.NegativeY);
        characterActions.MouseUp.AddDefaultBinding(Mouse.PositiveY);

        
        characterActions.MouseClickL.AddDefaultBinding(Mouse.LeftButton);
        characterActions.MouseClickR.AddDefaultBinding(Mouse.RightButton);
        characterActions.MouseClickM.AddDefaultBinding(Mouse.MiddleButton);



        characterActions.Submit.AddDefaultBinding(Key.Space);
        characterActions.Submit.AddDefaultBinding(Key.Return);
        characterActions.Submit.AddDefaultBinding(InputControlType.Action1);

        characterActions.Cancel.AddDefaultBinding(Key.Backspace);
        characterActions.Cancel.AddDefaultBinding(Key.Escape);
        characterActions.Cancel.AddDefaultBinding(InputControlType.Action2);

        characterActions.Pause.AddDefaultBinding(Key.Escape);
        characterActions.Pause.AddDefaultBinding(InputControlType.Start);

        characterActions.Pause.AddDefaultBinding(InputControlType.Options);
        characterActions.Pause.AddDefaultBinding(InputControlType.Pause);

        characterActions.Launch.AddDefaultBinding(Key.Space);
        characterActions.Launch.AddDefaultBinding(InputControlType.Action1);

        characterActions.ActivateAbility.AddDefaultBinding(Key.Space);
        characterActions.ActivateAbility.AddDefaultBinding(InputControlType.Action1);

        characterActions.BallNext.AddDefaultBinding(Key.Tab);
        characterActions.BallNext.AddDefaultBinding(InputControlType.Action4);

        characterActions.BallPrevious.AddDefaultBinding(InputControlType.Action3);

        characterActions.AimCamera.AddDefaultBinding(Key.LeftShift);

        characterActions.SwitchCamera.AddDefaultBinding(Key.Z);
        characterActions.SwitchCamera.AddDefaultBinding(InputControlType.Menu);
        characterActions.SwitchCamera.AddDefaultBinding(InputControlType.RightStickButton);
        characterActions.SwitchCamera.AddDefaultBinding(InputControlType.LeftTrigger);

        characterActions.ResetLane.AddDefaultBinding(Key.R);
        characterActions.ResetLane.AddDefaultBinding(InputControlType.Action2);

        characterActions.SongNext.AddDefaultBinding(Key.PageDown);
        characterActions.SongPrev.AddDefaultBinding(Key.PageUp);

        // uiMenuManager and renderTexImage must be assigned in the Inspector. An instance created
        // by the Instance getter has neither set.
        uiMenuScript = uiMenuManager.GetComponentInChildren<MenuScript>();

        rtWobble = renderTexImage.GetComponent<RenderTexWobble>();

        // Builds the split table once, here. Calling SetSplitPatterns again would append a second
        // copy of every pattern.
        SetSplitPatterns();

        BallSkinManager.LoadInitial();

    }
    /// <summary>
    /// Order per frame: apply any pause change and stop, skip everything while paused or in
    /// Transition, then handle launch and mouse input, PreGame input and underwater changes, and
    /// last send rumble.
    /// </summary>
    private void Update() {
        
        // The frame that applies a pause change returns early, so no input is handled on that
        // frame.
        if (currentPaused != paused) {
            if (paused) {
                SetPause();
            }
            else {
                SetUnpause();
            }
            return;
        }



        if (paused || currentState == GameState.Transition) { return; }

        // Tutorial input is left to the tutorial while it runs. Pressing Launch in PreGame sends
        // both InputAdvance and BallReady on the same frame.
        if (characterActions.Launch.WasPressed && !tutorialActive) {
            turnFlowFSM.SendEvent("InputAdvance");
        }
        
        // After any mouse button is released, the menu's current item becomes the EventSystem
        // selection again, so keyboard and gamepad navigation still have a focus after mouse use.
        if(characterActions.MouseClickL.WasReleased || characterActions.MouseClickR.WasReleased || characterActions.MouseClickM.WasReleased){
            if (uiMenuScript.currentSelectedItem){
                GameObject itemToSelect = uiMenuManager.GetComponentInChildren<MenuScript>().currentSelectedItem;
                if (itemToSelect)
                EventSystem.current.SetSelectedGameObject(itemToSelect);
            }
        }

        
                

        // In PreGame, Launch, Submit or Cancel starts play by resetting the lane and telling the
        // FSM a ball is ready.
        if (currentState == GameState.PreGame) {

            if (characterActions.Launch.WasPressed || characterActions.Submit.WasPressed || characterActions.Cancel.WasPressed) {
                Debug.Log("PreGame");
                ResetLane();
                turnFlowFSM.SendEvent("BallReady");
            }
            
        }

        
        // Runs only on the frame camUnderwater changes. Entering water fades to the water effect
        // in 0.15 s, starts the texture wobble, raises the underwater loop to 0.2 volume over 2 s
        // and switches to audio snapshot 1. Leaving fades out over 0.75 s and returns to snapshot
        // 0.
        if (camUnderwater != camWaterLast) {
            if (camUnderwater) {
                fadeManager.ScreenFade(FadeType.WaterIn, 0.15f);
                rtWobble.startWobble = true;

                audioManager.underwaterLoop.DOFade(0.2f, 2f);
                audioManager.underwaterLoop.Play();
                audioManager.SnapShotTransition(1, 0.4f);

                audioManager.PlayLocal(underwaterClip, volumeUnderwater, pitchUnderwater);
            }
            else {
                fadeManager.ScreenFade(FadeType.WaterOut, 0.75f);
                rtWobble.startWobble = false;

                audioManager.underwaterLoop.DOFade(0f, 0.2f);
                // The true argument makes the delay ignore time scale, so the loop still stops
                // after 0.2 s when Time.timeScale is 0, unless the camera is underwater again by then.
                DOVirtual.DelayedCall(0.2f, () => { if (!camUnderwater) audioManager.underwaterLoop.Stop(); }, true);
                
                

                audioManager.SnapShotTransition(0, 0.4f);
            }
            camWaterLast = camUnderwater;
        }

        // Sends rumbleStrength every frame, so a tween on rumbleStrength shows as changing
        // vibration. The earlier returns stop this call while paused or in Transition.
        inputDevice = InputManager.ActiveDevice;
        inputDevice.Vibrate(rumbleStrength);


    }

    /// <summary>
    /// The blur component is looked up in the profile on every call. If the profile lacks it, the
    /// component cached on an earlier call is still changed. If none was ever found, nothing
    /// happens.
    /// </summary>
    public void SetMotionBlur(bool blurEnabled, float blurValue) {

        if (globalHPSXVolume.profile.TryGet(out AccumulationMotionBlurVolume accumBlurVolume)) {
            accumulationMotionBlurV = accumBlurVolume;
        }

        if(accumulationMotionBlurV != null) {

            accumulationMotionBlurV.active = blurEnabled;

            accumulationMotionBlurV.weight.value = blurValue;
        }

    }

    /// <summary>
    /// Rebuilds the lineup from currentLane.BallLoadout. Each distinct ball appears once, and its
    /// count is how often it occurs. Example: loadout [A, B, A] gives lineup [default, A, B] with
    /// counts default 5, A 2, B 1.
    /// </summary>
    public void SetBallLoadout() {

        ballDictionary = new Dictionary<BowlingBallScriptableObject, int>();
        ballLineup.Clear();

        //Always add the defaultBall at the start, under the expectation that there's no way to add more of this ball
        ballDictionary.Add(defaultBall, 5);
        ballLineup.Add(defaultBall);


        foreach (BowlingBallScriptableObject ballData in currentLane.BallLoadout) {

            if (ballDictionary.ContainsKey(ballData)) {
                ballDictionary[ballData] += 1;
            }
            else {
                ballDictionary.Add(ballData, 1);
                ballLineup.Add(ballData);
            }
        }

    }

    /// <summary>
    /// Returns the selected ball and uses one of its throws. defaultBall is never counted down. A
    /// ball whose count reaches 0 leaves both the lineup and the dictionary, and BallNext then
    /// moves the index on.
    /// </summary>
    public BowlingBallScriptableObject GetBall() {
        BowlingBallScriptableObject currentBall;
        // The index is read before the empty check, so ballIndex must be within ballLineup when
        // this is called.
        currentBall = ballLineup[ballIndex];


        if (ballLineup.Count == 0) {
            return defaultBall;
        }

        if (currentBall == defaultBall) {
            //No subtracting for this since it has infinite uses
            return defaultBall;

        }


        // Example: lineup [default, A, B], index 1, A has 1 use. The count drops to 0, A is
        // removed to give [default, B], and BallNext raises the index to 2, which wraps to 0,
        // selecting defaultBall.
        if (ballIndex != 0) {
            if (ballDictionary[currentBall] > 0) {
                ballDictionary[currentBall] -= 1;
            }
            else {
                // Clamps a count that was already 0 or below to 0, which then goes through the
                // removal step below.
                ballDictionary[currentBall] = 0;
            }

            //Remove it from the list if theres no more usages left
            int uses;
            ballDictionary.TryGetValue(currentBall, out uses);
            if (uses == 0) {
                ballLineup.RemoveAt(ballIndex);
                ballDictionary.Remove(currentBall);
                BallNext();

            }
        }


        return currentBall;
    }

    /// <summary>
    /// Same choice of ball as GetBall, but it only looks: no count is used and the lineup does not
    /// change.
    /// </summary>
    public BowlingBallScriptableObject GetBallNoRemove(){
        BowlingBallScriptableObject currentBall;
        currentBall = ballLineup[ballIndex];

        if (ballLineup.Count == 0) {
            return defaultBall;
        }

        if (currentBall == defaultBall) {
            return defaultBall;
        }

        return currentBall;
    }

    /// <summary>
    /// Cycles forward and wraps after the last entry. Example: with 3 balls, index 2 becomes 0. No
    /// sound plays, which suits GetBall's internal use.
    /// </summary>
    public void BallNext() {
        
        
        ballIndex++;


        if (ballIndex > ballLineup.Count - 1) {
            ballIndex = 0;
        }

    }
    /// <summary>
    /// Same wrap as BallNext, plus the selection sound at ballSelectVol and ballSelectPitch.
    /// </summary>
    public void BallNextSFX() {
        ballIndex++;


        if (ballIndex > ballLineup.Count - 1) {
            ballIndex = 0;
        }

        audioManager.PlayLocal(sfxBallSelect, ballSelectVol, ballSelectPitch);

    }

    /// <summary>
    /// Wraps below 0 to the last entry. The sound plays 2.5% lower than BallNextSFX: pitch 1 gives
    /// 0.975.
    /// </summary>
    public void BallPrevious() {
        
        ballIndex--;

        if (ballIndex < 0) {
            ballIndex = ballLineup.Count - 1;
        }
        audioManager.PlayLocal(sfxBallSelect, ballSelectVol, ballSelectPitch - (ballSelectPitch * 0.025f));
        
    }

    /// <summary>
    /// Adds playerCount uses, one per player, to a new or existing ball. Example: with 2 players a
    /// new ball joins the end of the lineup with 2 uses. Needs ballDictionary to have been created
    /// by SetBallLoadout.
    /// </summary>
    public void AddBall(BowlingBallScriptableObject ballData) {

        if (ballDictionary.ContainsKey(ballData)) {
            ballDictionary[ballData] += playerCount;
        }
        else {
            ballDictionary.Add(ballData, playerCount);
            ballLineup.Add(ballData);
        }
    }

    /// <summary>
    /// Same as AddBall, then shows the ball's name through the lane message display.
    /// </summary>
    public void AddBall(BowlingBallScriptableObject ballData, bool display) {

        if (ballDictionary.ContainsKey(ballData)) {
            ballDictionary[ballData] += playerCount;
        }
        else {
            ballDictionary.Add(ballData, playerCount);
            ballLineup.Add(ballData);
        }

        laneMessageManager.DisplayCustomText(ballData.BallName);
    }

    /// <summary>
    /// After the throw, the selection returns to ballIndexOverride. GetBall is not called here, so
    /// using up a ball's count is left to whoever calls it.
    /// </summary>
    public void LaunchBall() {
       
        ballLauncher.LaunchBall();
        ballIndex = ballIndexOverride;

    }

    public void ResetLane() {
        laneManager.ResetLane();
    }

    public void DetectPins() {
        laneManager.DetectPins();

    }
    public void CleanupPins() {
        laneManager.CleanUpPins();

    }


    public void FrameAdvance() {

        turnFlowFSM.SendEvent("FrameAdvance");

    }
    public void NextThrow() {

        turnFlowFSM.SendEvent("NextThrow");
    }

    /// <summary>
    /// Writes the score of the current throw of the active player's frame into that player's UI
    /// row, with the frame's strike and spare flags.
    /// </summary>
    public void SetFrameScore() {
        uiFrames.SetFrameScore(frameManager.currentFrameCount, frameManager.currentThrow, frameManager.frameScore[frameManager.currentThrow], frameManager.currentFrame.IsStrike, frameManager.currentFrame.IsSpare);
    }

    /// <summary>
    /// Each entry is a 10-element standing-pin mask indexed as in the layout note in
    /// SetSplitPatterns. Start fills it once.
    /// </summary>
    public List<List<bool>> splitPatterns = new List<List<bool>>();
    /// <summary>
    /// Marks the active player's current frame as split or not in the UI. It does not consult
    /// splitPatterns itself.
    /// </summary>
    public void SetFramesplit(bool isSplit) {
        uiFrames.SetFrameSplit(frameManager.currentFrameCount, isSplit);
    }

    private void SetSplitPatterns() {
        //Add a list for each split pattern
        //Would be really nice to do this with flags like i did with unity's builtin, but its not supported enough i don't feel like hacking it. 
        /*
        Each pin * . Keep in mind is that these are a 1d array in creation meaning
        7 8 9 10 
         4 5 6
          2 3
           1

        Which means the indexes of the pins go:
        1, 2, 3, 4,
         5, 6, 7,
          8, 9
           10
       
        */
        
    #region Single Pins
    //7
        splitPatterns.Add(new List<bool>{ false, false, false, false, false, false, true, false, false, true});
        
    //9
        splitPatterns.Add(new List<bool>{ false, false, false, false, false, false, true, false, true, false});

    //10
        splitPatterns.Add(new List<bool>{ false, false, false, false, false, false, false, true, false, true});

    //4
        splitPatterns.Add(new List<bool>{ false, false, false, false, true, false, true, false, false, false,});

    //6
        splitPatterns.Add(new List<bool>{ false, false, false, false, true, false, false, false, false, true});

    //2
        splitPatterns.Add(new List<bool>{ false, false, true, false, false, false, true, false, false, false});

    //3
        splitPatterns.Add(new List<bool>{ false, true, false, false, false, false, false, false, false, true});

    //1
        splitPatterns.Add(new List<bool>{ false, false, false, false, true, false, true, false, false, true});
    #endregion

    #region Multiple Pins

        splitPatterns.Add(new List<bool>{ false, false, false, true, false, false, true, false, false, true});

        splitPatterns.Add(new List<bool>{ false, false, false, true, false, true, true, false, false, false});

        splitPatterns.Add(new List<bool>{ false, false, false, true, false, true, false, false, false, true});

        splitPatterns.Add(new List<bool>{ false, false, false, false, false, true, true, false, false, true});

        splitPatterns.Add(new List<bool>{ false, false, false, true, false, true, true, false, false, true});

        splitPatterns.Add(new List<bool>{ false, false, true, false, false, true, true, false, false, true});

        splitPatterns.Add(new List<bool>{ false, true, false, true, false, false, true, false, false, true});

        splitPatterns.Add(new List<bool>{ false, false, false, false, false, true, true, false, true, true});

        splitPatterns.Add(new List<bool>{ false, false, false, true, false, false, true, true, false, true});

        splitPatterns.Add(new List<bool>{ false, false, false, true, false, true, true, true, false, true});

        splitPatterns.Add(new List<bool>{ false, false, false, true, false, true, true, false, true, true});

    #endregion

        
    }

    /// <summary>
    /// Throws away and rebuilds one FrameManager and one UI_Frames per player. Unity's Destroy
    /// removes the old objects at the end of the frame. The first player's pair becomes active, and
    /// currentPlayer returns to 0.
    /// </summary>
    public void SetPlayers() {
        foreach (FrameManager fManager in frameManagerList) {
            Destroy(fManager.gameObject);
        }
        frameManagerList.Clear();

        for (int i = 0; i < playerCount; i++) {
            GameObject newFrameManager = Instantiate(frameManagerPrefab, transform);
            newFrameManager.name = "FrameManager_Player" + (i + 1);
            frameManagerList.Add(newFrameManager.GetComponent<FrameManager>());
            // Reassigned on every pass but always to entry 0, so player 1's manager is active
            // after the loop.
            frameManager = frameManagerList[0];
        }

        foreach (UI_Frames uiFrame in uiFramesList) {
            Destroy(uiFrame.gameObject);
        }
        uiFramesList.Clear();

        for (int i = 0; i < playerCount; i++) {
            GameObject newUIFrame = Instantiate(uiFramesPrefab, uiFramesParent);
            newUIFrame.name = "UIFrame_Player" + (i + 1);
            uiFramesList.Add(newUIFrame.GetComponent<UI_Frames>());
            uiFrames = uiFramesList[0];
        }

        Debug.Log("Players: " + playerCount);
        currentPlayer = 0;
    }

    /// <summary>
    /// Round-robin turn order. Example: with 3 players, player index 2 goes back to 0. Every UI row
    /// slides out over 0.5 s, then the new player's row slides back in.
    /// </summary>
    public void AdvancePlayer() {
        currentPlayer++;
        if (currentPlayer >= playerCount) {
            currentPlayer = 0;
        }

        frameManager = frameManagerList[currentPlayer];

        uiFrames = uiFramesList[currentPlayer];
        DeactivatePlayerFrames();
        ActivateCurrentPlayerFrames();

        uiMenuManager.frameResultsDisplay.DisplayPlayer();
    }

    public void ActivateCurrentPlayerFrames() {
        uiFramesList[currentPlayer].GetComponent<UI_ButtonMove>().ActivateMove(time: 0.5f);
    }

    public void DeactivatePlayerFrames() {
        foreach (UI_Frames uiFrame in uiFramesList) {
            uiFrame.GetComponent<UI_ButtonMove>().DeactivateMove(time: 0.5f);
        }
    }

    /// <summary>
    /// Only the last player's turn ends the game. The FSM gets the multiplayer or single-player
    /// finish event and the lane is finished. Otherwise play advances. Example: 3 players with
    /// currentPlayer 1 logs "1 left".
    /// </summary>
    public void GameFinished() {

        
        if(currentPlayer == playerCount - 1) {
            Debug.Log("The game is done");
            if(playerCount > 1) {
                turnFlowFSM.SendEvent("GameFinishedMP");
            }
            else {
                turnFlowFSM.SendEvent("GameFinished");
            }
            laneManager.FinishLane();
        }
        else {
            Debug.Log("Game not done, " + (playerCount - 1 - currentPlayer) + " left");
            FrameAdvance();
            
        }
       
    }

    public void FallOut() {
        turnFlowFSM.SendEvent("FallOut");

    }

    public void ResetThrow() {
        turnFlowFSM.SendEvent("FallOut_Reset");
    }

    /// <summary>
    /// Keeps the count within 1 to 8. These two methods are the only ones here that change
    /// playerCount, and SetPlayers uses it to build each player's objects.
    /// </summary>
    public void IncrementPlayerCount() {
        playerCount++;
        if (playerCount > 8) {
            playerCount = 8;
        }

    }
    public void DecrementPlayerCount() {
        playerCount--;
        if (playerCount < 1) {
            playerCount = 1;
        }

    }
    

    /// <summary>
    /// Reuses a pooled explosion at half scale. The overload below takes an explicit scale.
    /// </summary>
    public void GetPoolExplosion(Vector3 pos) {
        GameObject obj = poolExplosion.GetFreeObject();
        obj.transform.position = pos;
        obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        obj.SetActive(true);

    }
    public void GetPoolExplosion(Vector3 pos, Vector3 scale) {
        GameObject obj = poolExplosion.GetFreeObject();
        obj.transform.position = pos;
        obj.transform.localScale = scale;
        obj.SetActive(true);
    }

    /// <summary>
    /// Turns the shockwave so its local up axis matches the given surface normal.
    /// </summary>
    public void GetPoolShockwave(Vector3 pos, Vector3 normal){
        GameObject obj = poolShockwave.GetFreeObject();
        obj.transform.position = pos;
        obj.transform.up = normal;
        obj.SetActive(true);
    }

    /// <summary>
    /// Lane selection wraps both ways over laneList and updates currentLane at once, with no scene
    /// load.
    /// </summary>
    public void LaneSelectIncrease() {
        laneIndex++;

        if (laneIndex >= laneList.Count) {
            laneIndex = 0;
        }

        currentLane = laneList[laneIndex];
    }

    public void LaneSelectDecrease() {
        laneIndex--;

        if (laneIndex < 0) {
            laneIndex = laneList.Count - 1;
        }

        currentLane = laneList[laneIndex];
    }
    public void LaneIndexReset() {
        laneIndex = 0;
        currentLane = laneList[0];
    }





    /// <summary>
    /// Each load entry point resets the pin gravity to the lane default first. This one fades the
    /// music out over 2 s while the coroutine fades the screen and waits.
    /// </summary>
    public void LoadLane() {
        laneManager.lanePinGravity = laneManager.lanePinGravityDefault;

        StartCoroutine(WaitToLoad());
        audioManager.BGMTweenFadeOut(2f);
    }

    /// <summary>
    /// Same as LoadLane but with no screen fade or music fade, and only a 0.5 s wait before the
    /// scene loads.
    /// </summary>
    public void LoadLaneNoFade() {
        laneManager.lanePinGravity = laneManager.lanePinGravityDefault;

        StartCoroutine(WaitToLoadNoFade());
    }
    /// <summary>
    /// Goes through the scene "BufferScene" instead of the lane scene directly, and sets Transition
    /// state during the wait.
    /// </summary>
    public void LoadLaneReset() {
        laneManager.lanePinGravity = laneManager.lanePinGravityDefault;

        StartCoroutine(WaitToLoadBufferScene());
        audioManager.BGMTweenFadeOut(2f);
    }


    /// <summary>
    /// Moving past the last lane goes to the main menu. laneIndex is left out of range then, so a
    /// later index-based call must reset it, as LaneIndexReset does.
    /// </summary>
    public void LoadNextLane() {
        laneManager.lanePinGravity = laneManager.lanePinGravityDefault;
        laneIndex++;

        if (laneIndex >= laneList.Count) {
            StartCoroutine(WaitToLoadTitle());
            audioManager.BGMTweenFadeOut(2f);
        }
        else {
            currentLane = laneList[laneIndex];
            LoadLane();
        }
    }

    /// <summary>
    /// Moving before the first lane goes to the main menu, leaving laneIndex at -1.
    /// </summary>
    public void LoadPreviousLane() {
        laneManager.lanePinGravity = laneManager.lanePinGravityDefault;
        laneIndex--;

        if (laneIndex < 0) {
            StartCoroutine(WaitToLoadTitle());
            audioManager.BGMTweenFadeOut(2f);


        }
        else {
            currentLane = laneList[laneIndex];
            LoadLane();
        }
    }

    public void LoadTitleMenu() {
        StartCoroutine(WaitToLoadTitle());
        audioManager.BGMTweenFadeOut(2f);
    }


    /// <summary>
    /// NewGame runs at once, then a 1 s tile fade. The 2 s realtime wait still passes when
    /// Time.timeScale is 0. This version does not set Transition, so Update keeps reading input
    /// during the wait.
    /// </summary>
    IEnumerator WaitToLoad() {
        NewGame();


        fadeManager.ScreenFade(FadeType.TileIn, 1f);
        yield return new WaitForSecondsRealtime(2f);



        SceneManager.LoadScene(currentLane.SceneName);

        yield return null;
    }

    IEnumerator WaitToLoadNoFade() {
        NewGame();

        yield return new WaitForSecondsRealtime(0.5f);

        SceneManager.LoadScene(currentLane.SceneName);

        yield return null;
    }


    IEnumerator WaitToLoadBufferScene() {
        NewGame();

        fadeManager.ScreenFade(FadeType.TileIn, 1f);
        currentState = GameState.Transition;
        yield return new WaitForSecondsRealtime(2f);


        SceneManager.LoadScene("BufferScene");

        yield return null;
    }

    /// <summary>
    /// Sets Transition so Update ignores input until the main menu scene loads.
    /// </summary>
    IEnumerator WaitToLoadTitle() {
        NewGame();


        fadeManager.ScreenFade(FadeType.TileIn, 1f);
        currentState = GameState.Transition;
        yield return new WaitForSecondsRealtime(2f);

       

        SceneManager.LoadScene("MainMenu");

        yield return null;
    }

    /// <summary>
    /// Rebuilds the player objects, clears the first player's frame display, selects ball 0 and
    /// resets every player's FrameManager. uiFrames is the new first row here, because SetPlayers
    /// just replaced it.
    /// </summary>
    public void NewGame() {
        
        SetPlayers();
        uiFrames.ClearAllFrames();
        ballIndex = 0;

        foreach(FrameManager fManager in frameManagerList){
            fManager.NewGame();
        }
        
    }

    public void StartFade(FadeType fade, float time) {
        fadeManager.ScreenFade(fade, time);
    }



    /// <summary>
    /// Copies the current world's lanes into laneList. laneIndex and currentLane are not changed,
    /// so LaneIndexReset is needed to point back at the first lane.
    /// </summary>
    public void SetWorld() {
        laneList.Clear();
        foreach (LaneDataScriptableObject laneData in currentWorld.Lanes) {
            laneList.Add(laneData);
        }


    }

    #region Saving & Loading Data
    /// <summary>
    /// Saves the active player's final score under the lane asset's name plus "_score". A later
    /// save for the same lane overwrites it.
    /// </summary>
    public void SaveCurrentScore() {
        int val = frameManager.finalScore;

        ES3.Save(currentLane.name + "_score", val, saveName);
        Debug.Log("Saving Score: " + val + " - " + currentLane.name + "_score");
    }

    public void ClearSave() {
        Debug.Log("Deleting save: "+saveName);
        ES3.DeleteFile(saveName);

    }


    #endregion

    public void DisplayLaneMessage(string name) {
        laneMessageManager.DisplayLaneMessage(name);
    }
    public void DisplayTextMessage(string name) {
        laneMessageManager.DisplayTextMessage(name);
    }


    /// <summary>
    /// Pausing only flips the flag in PreGame or BallThrown states. Update then calls SetPause or
    /// SetUnpause on its next frame.
    /// </summary>
    public void TogglePause() {
        
        if (currentState == GameState.PreGame || currentState == GameState.BallThrown) {
            
            paused = !paused;
        }
    }


    /// <summary>
    /// Stops game time, pauses audio and hides the in-game UI through its CanvasGroup alpha.
    /// Syncing currentPaused stops Update from applying the change again.
    /// </summary>
    public void SetPause() {
        uiMenuManager.pauseMenu.SetActive(true);
        uiMenuManager.ballInfoParticles.SetActive(false);
        audioManager.ToggleAudioPause(true);
        Time.timeScale = 0;

        uiMenuManager.uiGame.GetComponent<CanvasGroup>().alpha = 0;

        currentPaused = paused;
    }
    public void SetUnpause() {
        uiMenuManager.pauseMenu.SetActive(false);
        uiMenuManager.ballInfoParticles.SetActive(true);
        audioManager.ToggleAudioPause(false);
        Time.timeScale = 1;

        uiMenuManager.uiGame.GetComponent<CanvasGroup>().alpha = 1;

        currentPaused = paused;
    }

    public void TurnFlowManualAdvance(){
        turnFlowFSM.SendEvent("InputAdvance");
    }

    public float rumbleMult = 1;

  

    /// <summary>
    /// While tutorialActive is set, Update stops Launch from sending InputAdvance.
    /// </summary>
    public void StartTutorial() {
        uiMenuManager.tutorialManager.gameObject.SetActive(true);
        tutorialActive = true;

    }

    /// <summary>
    /// Writes the TutorialFinished flag to the save file as it closes the tutorial.
    /// </summary>
    public void EndTutorial() {

        uiMenuManager.tutorialManager.gameObject.SetActive(false);
        tutorialActive = false;
        
        ES3.Save<bool>("TutorialFinished", true, saveName);
    }

    /// <summary>
    /// Sets the rumble to startIntensity times rumbleMult, then eases it to 0. Example: start 0.8,
    /// mult 0.5 starts at 0.4 and falls to 0 over time. SetUpdate(true) runs the tween in real
    /// time, so it still runs while paused.
    /// </summary>
    public void DoRumble(float startIntensity, float time) {
        rumbleStrength = startIntensity * rumbleMult;
        DOTween.To(() => rumbleStrength, x => rumbleStrength = x, 0, time).SetUpdate(true).SetTarget(this);
        
    }
    /// <summary>
    /// Like DoRumble, but it settles at baseIntensity (scaled by rumbleMult too) instead of 0, so
    /// some rumble remains until it is changed again.
    /// </summary>
    public void DoRumbleConstant(float startIntensity, float baseIntensity, float time) {
        rumbleStrength = startIntensity * rumbleMult;
        DOTween.To(() => rumbleStrength, x => rumbleStrength = x, baseIntensity * rumbleMult, time).SetUpdate(true).SetTarget(this);
        
    }
    /// <summary>
    /// Sets the rumble strength directly. Tweens started earlier are not killed, so one still
    /// running keeps writing rumbleStrength.
    /// </summary>
    public void DoRumbleSet(float intensity) {
        rumbleStrength = intensity * rumbleMult;

    }
    /// <summary>
    /// Starts from 0 and rises to endIntensity times rumbleMult over time.
    /// </summary>
    public void DoRumbleUp(float endIntensity, float time) {
        rumbleStrength = 0;
        DOTween.To(() => rumbleStrength, x => rumbleStrength = x, endIntensity * rumbleMult, time).SetUpdate(true).SetTarget(this);
        
    }
    /// <summary>
    /// The one rumble method that first kills every tween targeting this object, so earlier rumble
    /// tweens stop before this curve, eased by easeType, takes over.
    /// </summary>
    public void DoRumbleCurve(float startIntensity, float time, Ease easeType) {
        DOTween.Kill(this);
        rumbleStrength = startIntensity * rumbleMult;
        DOTween.To(() => rumbleStrength, x => rumbleStrength = x, 0, time).SetEase(easeType).SetUpdate(true).SetTarget(this);        
    }

    public void ResetGameType() {
        CurrentGameType = GameType.Super10;
    }


}
#endregion
