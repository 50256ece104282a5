/*
 * Runs one helicopter mission session. Start wires up the scene objects, dialogs, cameras and
 * timer, then picks a mode. In career mode the craft waits at paths[levelNo] for the Fly button,
 * Update runs a countdown, and hurdles report ring ids to CheckMissionStat, which checks them
 * against the level's table and adds coins through CalculateScore. In free flight the craft spawns
 * at a random path and flies at once, with no countdown. Every outcome goes through
 * ShowMissionStatMessage, whose iTween chain calls MissionAttack, MissionComplete or MissionFailed
 * by name. Shared state sits in the GameConstants statics (levelNo, isGameOver, isCrashed,
 * totalCoins) and in PlayerPrefs keys.
 */
using System;
using System.Collections;
using UnityEngine;

public class AirCraftHandler : MonoBehaviour
{
    /// <summary>
    /// Start replaces the Inspector value with the scene object named "JoyStick". HideControls
    /// toggles it along with the other HUD pieces.
    /// </summary>
    public GameObject joyStickController;

    public GameObject Steering;

    public GameObject GamePauseDialog; 

    public GameObject GameOverDialog;

    public GameObject PauseButton;

    public GameObject CameraButton;

    public GameObject ScrollerBg;

    public GameObject TransparentBackground;

    public GameObject GameOverCamera;

    /// <summary>
    /// Built only outside free flight. In free flight it stays null, and CheckMissionStat returns
    /// before it reads it.
    /// </summary>
    private MissionLevels[] missionArray;

    /// <summary>
    /// Every object tagged "Mission" that is active at Start. UpdateMissions leaves at most the
    /// current level's marker visible.
    /// </summary>
    private GameObject[] MissionsArr;

    /// <summary>
    /// Gathered before RopeFunction(false) hides them. A later tag search would no longer find the
    /// ropes once they are inactive, so this array is the only handle on them.
    /// </summary>
    private GameObject[] ropesArr;

    /// <summary>
    /// Public, but Start overwrites it with the objects tagged "people", so any Inspector value is
    /// replaced.
    /// </summary>
    public GameObject[] peopleArr;

    public Material[] materialArray;

    /// <summary>
    /// Indexed by GameConstants.levelNo. MoveToNextLevel expects child 0 of each entry to hold the
    /// hurdles and child 1 to hold the objective marker.
    /// </summary>
    public Transform[] levelsArray;

    /// <summary>
    /// Position of the next expected ring in the current level's levelValues. FlyButton_OnClick and
    /// ResetAirCraft set it back to 0.
    /// </summary>
    private int missionIndex;

    /// <summary>
    /// Coins earned in the current run. They are added to GameConstants.totalCoins and saved only
    /// when the level-completing trigger is hit.
    /// </summary>
    private int currentCoins;

    private AudioSource RingpassAudioSource;

    private AudioSource LevelCompleteAudioSource;

    public AudioClip RingpassAudioClip;

    public AudioClip MissionCompleteAudioClip;

    private GameObject ratingDialog;

    private DialogButton button_likeit;

    private DialogButton button_notnow;

    private DialogButton removeAdsButton;

    private Camera OuterCamera;

    private Camera InsideCamera;

    private Camera CrashCamera;

    /// <summary>
    /// Starts false, so the first CameraButton press turns InsideCamera on and the next one turns
    /// it off. OuterCamera is never toggled here.
    /// </summary>
    private bool camSwitchFlag;

    /// <summary>
    /// Set by the pause button. Menu and Restart read it to show an interstitial only when they are
    /// left from the pause dialog, then clear it.
    /// </summary>
    public bool pause;

    private SteerableNosewheel frontWheel;

    /// <summary>
    /// Spawn points. Career mode uses paths[levelNo]. Free flight picks one at random, so there
    /// must be at least ten.
    /// </summary>
    public Transform[] paths;

    public bool isCharacterMoving;

    public bool isCharacterClimbing;

    private DialogButton FlyButton;

    private GameObject selectedObjective;

    private GameObject selectedObjectiveHurdles;

    private GameObject ButtonSoundObject;

    private GameObject RadarController;

    private Sensor sensor;

    private GameObject policeSpotLight;

    private TextMesh Text_Over_Caption;

    private TextMesh Over_Text_Time;

    private TextMesh Text_TotalCoins;

    private TextMesh Text_Coins;

    private TextMesh Text_Time;

    private TextMesh MissionStatsDisplayMessage;

    private BBHelicopterScript heliScript;

    private Vector3 MissionStatsDisplayMessageOldPosition;

    private int adShowCount = 1;

    // added for helicoptor game
    private int ss;

    private int mm;

    private int seconds;

    public GameObject MUI_Panel;

    public GameObject PoliceHanging;
    private GameObject PoliceCar;
    private GameObject AttackAction;
    private GameObject PoliceMan;

    private bool isHanging;
    private GameObject water;

    /// <summary>
    /// A clone of the scene's "Timer" object, made in Start by CreateTimer. Every reset, start and
    /// elapsed-time read goes through this one instance.
    /// </summary>
    private Timer gameTimer;

    private void Start()
    {
        // Time.timeScale is global and outlives scene loads. This clears a 0 left behind by
        // PauseButton_OnClick if the previous scene was exited from pause.
        Time.timeScale = 1.0f;
        GameConstants.Reset();
        // The saved total is read after GameConstants.Reset, so it overrides whatever the reset
        // leaves in totalCoins.
        GameConstants.totalCoins = PlayerPrefs.GetInt("totalcoins");
        ButtonSoundObject = GameObject.Find("ButtonSoundObject");
        // This runs before water is looked up, so its water branch does nothing here. It still
        // hides the police spotlight and caches the police car and policeman.
        resetValues();

        print("GameConstants.levelNo = = == " + GameConstants.levelNo);

        // FindGameObjectsWithTag returns only active objects. Missions, ropes and people must
        // therefore be active when the scene starts, and the arrays stay fixed for the session.
        this.MissionsArr = GameObject.FindGameObjectsWithTag("Mission");

        this.ropesArr = GameObject.FindGameObjectsWithTag("rope");

        this.peopleArr = GameObject.FindGameObjectsWithTag("people");

        // Misssons LAbel Updates
        if (GameConstants.CurrentGameMode != GameMode.FreeFlightMode)
        {
            // true shows only the current level's marker, while the free-flight call with false
            // hides all of them.
            this.UpdateMissions(true);
        }
        else
        {
            this.UpdateMissions(false);
        }

        /// Helicopter Code
        if (GameConstants.levelNo >= 0 && GameConstants.levelNo < 5)
        {
            // Levels 0 to 4 get a 7-minute limit and later levels get 10. ResetAirCraft repeats
            // this same choice.
            mm = 7;
        }
        else
        {
            mm = 10;
        }

        ss = 0;
        // The timer is created here but not started. FlyButton_OnClick starts it in career mode,
        // and the free-flight branch below starts it right away.
        gameTimer = CreateTimer(4);

        // find the sensor gameObject and assign it to Sensor
        if (GameObject.Find("Sensor"))
        {
            this.sensor = GameObject.Find("Sensor").GetComponent<Sensor>();
        }

        // get the BBHelicopterScript component from the currently attached GameObject
        heliScript = transform.GetComponent<BBHelicopterScript>();
        /// Helicopter Code

        if (GameObject.Find("SharedCameraFollow"))
        {
            this.OuterCamera = GameObject.Find("SharedCameraFollow").GetComponent<Camera>();
        }

        if (GameObject.Find("InsideCamera"))
        {
            this.InsideCamera = GameObject.Find("InsideCamera").GetComponent<Camera>();
        }

        // These two lookups are unguarded, so both objects must exist and be active. The starting
        // position is saved so ResetAirCraft can return the message after the slide animations
        // move it.
        Text_Time = GameObject.Find("Text_Time").GetComponent<TextMesh>();
        MissionStatsDisplayMessage = GameObject.Find("MissionStatsDisplayMessage").GetComponent<TextMesh>();
        MissionStatsDisplayMessageOldPosition = MissionStatsDisplayMessage.transform.position;

        /// ==================== Menus start  =====================//
        this.GamePauseDialog = GameObject.Find("GamePauseDialog");
        // Dialogs are found by name while they are still active. They are hidden only after their
        // buttons and labels have been wired, because GameObject.Find cannot reach them once they
        // are inactive.
        this.GameOverDialog = GameObject.Find("GameCompleteDialog");

        //hiding water
        if (GameObject.Find("Water Fountain"))
        {
            // Found while visible and then hidden at once. StopFire shows it for the fire finale,
            // and FinalGameOver hides it again.
            this.water = GameObject.Find("Water Fountain");
            this.water.SetActive(false);
        }
        //hiding rope
        RopeFunction(false);


        // PAUSE DIALOG
        if (this.GamePauseDialog != null)
        {
            // FindChild searches the dialog's own transform, so these button hookups would also
            // work on a hidden dialog. The label lookups below use GameObject.Find, which needs
            // the dialog active.
            this.GamePauseDialog.transform.FindChild("Pause_MenuButton").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.MenuButton_OnClick);
            this.GamePauseDialog.transform.FindChild("Pause_ResumeButton").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.ResumeButton_OnClick);
            this.GamePauseDialog.transform.FindChild("Pause_RestartButton").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.RestartButton_OnClick);
            this.GamePauseDialog.SetActive(false);

        }

        // GAME OVER DIALOG
        if (this.GameOverDialog != null)
        {
            this.GameOverDialog.transform.FindChild("Over_MenuButton").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.MenuButton_OnClick);
            this.GameOverDialog.transform.FindChild("Over_RestartButton").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.RestartButton_OnClick);
            this.GameOverDialog.transform.FindChild("Over_NextButton").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.GameOver_NextButton_OnClick);

            this.Text_TotalCoins = GameObject.Find("Over_Text_Total_Earning").GetComponent<TextMesh>();
            this.Text_Coins = GameObject.Find("Over_Text_Coins").GetComponent<TextMesh>();
            this.Over_Text_Time = GameObject.Find("Over_Text_Time").GetComponent<TextMesh>();
            this.Text_Over_Caption = GameObject.Find("Text_Caption").GetComponent<TextMesh>();
            this.GameOverDialog.SetActive(false);
        }

        // RATING DIALOG
        if (GameObject.Find("RatingDialog"))
        {
            this.ratingDialog = GameObject.Find("RatingDialog");
        }
        if (this.ratingDialog != null)
        {
            // Both buttons are found while the rating dialog is still active, then the dialog is
            // hidden until FinalGameOver shows it.
            GameObject.Find("button_likeit").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.likeItButton_OnClickListener);
            GameObject.Find("button_notnow").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.notNowButton_OnClickListener);
            this.ratingDialog.SetActive(false);
        }
        /// ==================== Menus end  =====================//

        if (GameObject.Find("CrashCamera"))
        {
            this.CrashCamera = GameObject.Find("CrashCamera").GetComponent<Camera>();
        }
        // CrashCamera is disabled without a null check, so the scene needs a "CrashCamera" object.
        this.CrashCamera.enabled = false;
        if (GameObject.Find("GameOverCamera"))
        {
            GameObject.Find("GameOverCamera").GetComponent<Camera>().enabled = false;
            // Kept as a disabled camera. AdjustGOCcameraPosition turns it on for the finale, and
            // FinalGameOver turns it off again.
            this.GameOverCamera = GameObject.Find("GameOverCamera");
        }

        PauseButton.GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.PauseButton_OnClick);

        ScrollerBg = GameObject.Find("ScrollerBg");

        TransparentBackground = GameObject.Find("transparent");
        TransparentBackground.SetActive(false);

        FlyButton = GameObject.Find("FlyButton").GetComponent<DialogButton>();
        FlyButton.TouchDown_Click_Event += new System.Action<GameObject>(this.FlyButton_OnClick);
        // The looping horizontal punch keeps running on the button even while it is hidden. The
        // animation shows whenever the button is reactivated.
        iTween.PunchPosition(FlyButton.gameObject, iTween.Hash("x", 0.5f, "time", 1, "delay", 0.4f, "looptype", "loop", "easetype", iTween.EaseType.easeOutQuad));
        FlyButton.gameObject.SetActive(false);

        // These HUD objects are cached while active so that HideControls can switch them on and
        // off later.
        this.joyStickController = GameObject.Find("JoyStick");
        this.Steering = GameObject.Find("Steering");
        this.RadarController = GameObject.Find("RadarCamera");


        if (RingpassAudioClip != null)
        {
            // The sources are made only when a clip is assigned. CheckMissionStat plays
            // RingpassAudioSource without a check, so career levels need RingpassAudioClip set.
            this.RingpassAudioSource = this.CreateAudioSource(this.RingpassAudioClip);
        }
        if (MissionCompleteAudioClip != null)
        {
            this.LevelCompleteAudioSource = this.CreateAudioSource(this.MissionCompleteAudioClip);
        }
        this.CameraButton = GameObject.Find("CameraButton");

        CameraButton.GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(this.CameraButton_OnClick);

        if (GameConstants.CurrentGameMode != GameMode.FreeFlightMode)
        {
            if (GameObject.Find("AttackAction"))
            {
                this.AttackAction = GameObject.Find("AttackAction");
            }

            if (GameObject.Find("AAMPosition"))
            {
                // Moves the AttackAction object onto the level's "AAMPosition" marker, matching
                // both position and rotation.
                this.AttackAction.transform.position = GameObject.Find("AAMPosition").transform.position;
                this.AttackAction.transform.eulerAngles = GameObject.Find("AAMPosition").transform.eulerAngles;
            }


            FlyButton.gameObject.SetActive(true);
            // There is one entry per level, indexed by GameConstants.levelNo, so levelNo must stay
            // below totalLevels. Each array lists the ring indices, in order, that must be flown
            // through.
            this.missionArray = new MissionLevels[GameConstants.totalLevels];
            for (int j = 0; j < this.missionArray.Length; j++)
            {
                this.missionArray[j] = new MissionLevels();
            }
            // setting 
            this.missionArray[0].levelValues = new int[]
                {
                    2, 2, 2
                };
            this.missionArray[1].levelValues = new int[]
                {
                    1, 1, 1
                };
            this.missionArray[2].levelValues = new int[]
                {
                    2, 2
                };
            this.missionArray[3].levelValues = new int[]
                {
                    1, 1, 1, 1
                };
            this.missionArray[4].levelValues = new int[]
                {
                    2, 2, 2, 2
                };

            // Level 5 example: the ids 1,2,2,2,2,1 score 10 + 4 × 15 + 10 = 80 coins.
            this.missionArray[5].levelValues = new int[]
                {
                    1,2,2,2,2, 1
                };
            this.missionArray[6].levelValues = new int[]
                {
                    1, 2, 3
                };
            this.missionArray[7].levelValues = new int[]
                {
                    1,1,3,3,2,2
                };
            this.missionArray[8].levelValues = new int[]
                {
                    3,3,3,3,3
                };

            this.missionArray[9].levelValues = new int[]
                {
                    3,3,2,1,1
                };
            this.missionArray[10].levelValues = new int[]
                {
                    3, 3, 3, 3, 3, 3, 3
                };
            this.missionArray[11].levelValues = new int[]
                {
                   2,2,2,1,1,1,1

                };

            // The HUD stays hidden until the player presses Fly. MoveToNextLevel then places the
            // craft and shows the current level's rings and objective.
            this.HideControls(false);
            this.MoveToNextLevel();
        }
        else
        {
            // In free flight the spawn is picked from the first 10 paths, with that path's position
            // and rotation.
            Transform spawn = this.paths[UnityEngine.Random.Range(0, 10)];
            transform.position = spawn.position;
            transform.rotation = spawn.rotation;
            // Free flight has no Fly step, so the timer starts here. The clock label and its
            // parent are hidden because Update runs no countdown in this mode.
            gameTimer.StartTimer();
            this.Text_Time.gameObject.SetActive(false);
            this.Text_Time.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows or hides every rope gathered at Start. An empty array does nothing.
    /// </summary>
    private void RopeFunction(bool isActive)
    {
        if (this.ropesArr.Length > 0)
        {
            for (int j = 0; j < this.ropesArr.Length; j++)
            {
                this.ropesArr[j].SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// Plays the clip on the legacy audio component of the "ButtonSoundObject" found in Start.
    /// </summary>
    private void PlayButtonSound()
    {
        ButtonSoundObject.audio.Play();
    }

    /// <summary>
    /// Compares each mission object's name with "M" + (levelNo + 1); for example, levelNo 2 matches
    /// "M3". The match is set to OpenLevels and every other mission is hidden. The array comes from
    /// Start, so objects hidden here can be reactivated on a later call.
    /// </summary>
    private void UpdateMissions(bool OpenLevels)
    {
        for (int i = 1; i <= this.MissionsArr.Length; i++)
        {
            if (this.MissionsArr[i - 1].name == "M" + (GameConstants.levelNo + 1))
            {
                this.MissionsArr[i - 1].SetActive(OpenLevels);
            }
            else
            {
                this.MissionsArr[i - 1].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Called from Start and UpdateGame. FindGameObjectWithTag sees only active objects. If the
    /// spotlight is already hidden, it is not found again and the earlier cached reference is kept.
    /// </summary>
    private void resetValues()
    {
        if (water)
        {
            water.SetActive(false);
        }
        if (GameObject.FindGameObjectWithTag("SpotLight"))
        {
            policeSpotLight = GameObject.FindGameObjectWithTag("SpotLight");
            policeSpotLight.SetActive(false);
        }
        if (GameObject.Find("PoliceCar"))
        {
            PoliceCar = GameObject.Find("PoliceCar");
        }
        if (GameObject.FindGameObjectWithTag("PoliceMan"))
        {
            PoliceMan = GameObject.FindGameObjectWithTag("PoliceMan");
        }
        if (PoliceHanging)
        {
            PoliceHanging.SetActive(false);
        }
    }

    /// <summary>
    /// Starts at the main camera's position and aims at the helicopter. It then moves 10 up and 30
    /// back in the camera's own local axes and re-aims, so the heli stays framed from behind and
    /// above.
    /// </summary>
    public void AdjustCrashCamera()
    {
        if (this.CrashCamera != null)
        {
            CrashCamera.transform.position = Camera.main.transform.position;
            CrashCamera.transform.LookAt(transform);
            CrashCamera.transform.Translate(0, 10, -30);
            CrashCamera.transform.LookAt(transform);
        }
    }

    /// <summary>
    /// val is passed to the helicopter script unchanged, with no clamping. The same value is
    /// written to both fields.
    /// </summary>
    public void SetHeliRotation(float val)
    {

        heliScript.h_2 = val;
        heliScript.h = val;
    }

    public void SetMovement(float val)
    {
        heliScript.v = val;
    }

    private void Update()
    {

        if (!GameConstants.isGameOver)
        {

            // PauseButton is active only during flight. It is hidden by pause, by the dialogs and
            // before Fly, so the countdown advances only while flying in career mode.
            if (PauseButton.activeSelf == true)
            {
                //if its career mode time starts
                if (GameConstants.CurrentGameMode == GameMode.CareerMode)
                {
                    CalculateTime();
                    // The label shows mm and the seconds left in the current ceiling, without zero
                    // padding. For example, mm = 6, ss = 60 and seconds = 1 display "6:59".
                    Text_Time.text = mm + ":" + (ss - seconds);
                    // With a 7-minute level, CalculateTime rolls over at elapsed 0, 60, … 360 and
                    // leaves mm = 0 and ss = 420. At elapsed 420 the sum reaches 0 and the run
                    // fails. isGameOver is set first, so this fires only once.
                    if ((mm + (ss - seconds)) <= 0)
                    {
                        GameConstants.isGameOver = true;
                        this.ShowMissionStatMessage("Time's Up", "MissionFailed");
                    }

                }
            }

        }

        // Once the heli climbs above altitude 10, the spotlight turns on and the police car is
        // hidden. The !activeSelf test stops this from repeating every frame.
        if (policeSpotLight && !policeSpotLight.activeSelf && heliScript.altitude > 10)
        {
             policeSpotLight.SetActive(true);
             PoliceCar.SetActive(false);
        }

        // this block is for back button on phone
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // On Android, the back key closes an open rating dialog as if "not now" had been
            // pressed.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (this.ratingDialog != null && this.ratingDialog.activeSelf)
                {
                    this.notNowButton_OnClickListener(this.ratingDialog);
                }

            }

        }
    }

    /// <summary>
    /// Reads the elapsed seconds. When ss - seconds reaches exactly 0 and minutes remain, it adds
    /// 60 to ss and takes one minute from mm. For example, mm 7, ss 0 at elapsed 0 becomes mm 6, ss
    /// 60. At mm 0 it leaves both unchanged, so Update sees the zero sum.
    /// </summary>
    public void CalculateTime()
    {
        seconds = gameTimer.GetElapsedTime();

        int tempSec = ss - seconds;
        if (tempSec == 0)
        {
            if (mm != 0)
            {
                ss = ss + 60;
                mm = mm - 1;
            }
            else
            {
                return;
            }
        }

    }

    /// <summary>
    /// true shows the controls and false hides them. The objective marker is touched only in career
    /// mode while time is running. Pause sets timeScale to 0 before calling this, so the marker
    /// keeps its state across pause and resume.
    /// </summary>
    public void HideControls(bool hideThem)
    {
        if (selectedObjective != null && GameConstants.CurrentGameMode == GameMode.CareerMode)
        {
            if (Time.timeScale > 0)
            {
                selectedObjective.SetActive(hideThem);
            }

        }

        MUI_Panel.SetActive(hideThem);
        joyStickController.SetActive(hideThem);
        Steering.SetActive(hideThem);
        RadarController.SetActive(hideThem);
        CameraButton.SetActive(hideThem);
        PauseButton.SetActive(hideThem);
        ScrollerBg.SetActive(hideThem);
    }

    /// <summary>
    /// Places the craft at the current level's path and activates that level's root and objective.
    /// It re-enables every hurdle under child 0, so a repeat of the level starts with all rings
    /// shown, then has the sensor reset its adjustments.
    /// </summary>
    public void MoveToNextLevel()
    {

        transform.position = this.paths[GameConstants.levelNo].position;
        transform.rotation = this.paths[GameConstants.levelNo].rotation;

        levelsArray[GameConstants.levelNo].gameObject.SetActive(true);
        selectedObjective = levelsArray[GameConstants.levelNo].GetChild(1).gameObject;
        selectedObjectiveHurdles = levelsArray[GameConstants.levelNo].GetChild(0).gameObject;
        selectedObjective.SetActive(true);

        int hurdlesCount = selectedObjectiveHurdles.transform.childCount;
        for (int j = 0; j < hurdlesCount; j++)
        {
            selectedObjectiveHurdles.transform.GetChild(j).gameObject.SetActive(true);
        }

        sensor.ResetAdjustments();
    }

    public void FlyButton_OnClick(GameObject sender)
    {
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0) // currently, if player did not buy premium
        {
              MoPubAds.hideBanner();
        }

        // sender is the Fly button, so this and the line-568 call both hide the same object.
        sender.SetActive(false); // FlyButton deactivated. 
        missionIndex = 0;
        this.HideControls(true);
        FlyButton.gameObject.SetActive(false); // flyButton Deactivated
        this.selectedObjective.SetActive(false);
        // Turning off kinematic hands the craft to physics. ResetAirCraft turns it back on so the
        // craft waits frozen at its spawn.
        this.rigidbody.isKinematic = false;
        this.gameTimer.StartTimer();
        this.PlayButtonSound();
    }

    public void CheckMissionStat(int hurdleIndex)
    {
        if (!GameConstants.isGameOver && GameConstants.CurrentGameMode != GameMode.FreeFlightMode)
        {

            // Negative ids are looked up anywhere in the level's table instead of by position. A
            // match advances missionIndex and scores by absolute value.
            if (hurdleIndex < 0)
            {
                for (int j = 0; j < this.missionArray[GameConstants.levelNo].levelValues.Length; j++)
                {
                    if (this.missionArray[GameConstants.levelNo].levelValues[j] == hurdleIndex)
                    {
                        missionIndex++;
                        this.CalculateScore(hurdleIndex);
                        break;
                    }
                }
            }
            else if (missionIndex < this.missionArray[GameConstants.levelNo].levelValues.Length)
            {
                // Positive indices must match the next expected ring in levelValues order. Once
                // missionIndex reaches the table length the ring phase is over and they are ignored.
                if (this.missionArray[GameConstants.levelNo].levelValues[missionIndex] != hurdleIndex)
                {
                    // A wrong positive id fails the level at once, for example ring 3 passed first
                    // on level 6 (1,2,3). Ids 5, 6 and 7 only log and change no state.
                    if (hurdleIndex != 5 && hurdleIndex != 6 && hurdleIndex != 7)                //if ring fails or crossing the circle
                    {
                        Debug.Log("Mission Failed ");
                        GameConstants.isGameOver = true;
                        this.ShowMissionStatMessage("Level Failed", "MissionFailed");
                    }
                    else if (hurdleIndex == 5)                // for mission  landing
                    {
                        Debug.Log("Landing Completed But Failed ");
                    }
                    else if (hurdleIndex == 6)                // fot mission take off
                    {
                        Debug.Log(" FLight Take Off");
                    }
                    else if (hurdleIndex == 7)                // for mission Landing on boatship
                    {
                        Debug.Log(" Landing on Ship But Failed");
                    }
                }
                else
                {
                    this.RingpassAudioSource.Play();

                    missionIndex++;

                    this.CalculateScore(hurdleIndex);

                    // Example for level 6 (1,2,3): rings 1, 2 and 3 in order earn 10 + 15 + 20 =
                    // 45 coins. missionIndex then reaches 3, the message shows, and its callback
                    // MissionAttack runs.
                    if (missionIndex >= this.missionArray[GameConstants.levelNo].levelValues.Length)
                    {
                        Debug.Log("All Rings passssssssssssssss");
                        this.ShowMissionStatMessage("Go and Rescue ", "MissionAttack");
                    }
                }

            }
        }
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (!GameConstants.isGameOver)
        {
            Debug.Log(collision.gameObject.name);
            // Hitting the "GansterRange" trigger is what completes a level. It plays the
            // completion clip, hides the trigger so it cannot fire again, banks currentCoins into
            // totalCoins and saves progress.
            if (collision.gameObject.name == "GansterRange")
            {
                if (LevelCompleteAudioSource)
                {
                    LevelCompleteAudioSource.Play();
                }
                collision.gameObject.SetActive(false);
                GameConstants.isGameOver = true;
                GameConstants.totalCoins = GameConstants.totalCoins + currentCoins;
                if (PlayerPrefs.GetInt("unlocked", 0) != 1)
                {
                    // unlockedlevels only ever rises and is skipped entirely while "unlocked" is
                    // 1. For example, finishing levelNo 3 with a stored value of 2 stores 4.
                    if (PlayerPrefs.GetInt("unlockedlevels") <= GameConstants.levelNo + 1)
                        PlayerPrefs.SetInt("unlockedlevels", GameConstants.levelNo + 1);
                }
                PlayerPrefs.SetInt("totalcoins", GameConstants.totalCoins);
                PlayerPrefs.Save();
                Debug.Log("Game Mission Completed ");
                this.ShowMissionStatMessage("Level Completed", "MissionComplete");
            }
        }
    }

    /// <summary>
    /// Scores by absolute id: 1 gives 10, 2 gives 15, 3 gives 20, 5 gives 20 and 7 gives 25. Any
    /// other id, 4 or 6 for example, adds nothing.
    /// </summary>
    public void CalculateScore(int index)
    {
        switch (Mathf.Abs(index))
        {

            case 1:
                this.currentCoins += 10;
                break;


            case 2:
                this.currentCoins += 15;
                break;


            case 3:
                this.currentCoins += 20;
                break;

            case 5:
                this.currentCoins += 20;
                break;


            case 7:
                this.currentCoins += 25;
                break;

        }
    }

    /// <summary>
    /// Only InsideCamera is switched. Whichever camera renders on top decides the view, while
    /// OuterCamera keeps running.
    /// </summary>
    public void CameraButton_OnClick(GameObject sender)
    {
        this.camSwitchFlag = !this.camSwitchFlag;
        InsideCamera.enabled = this.camSwitchFlag;
        this.PlayButtonSound();
    }

    /// <summary>
    /// Puts the craft back to its pre-flight state. It resets the timer and countdown, restores the
    /// message position, and freezes the body, then turns every child MeshRenderer back on. It
    /// resets the scroller and heli script, restarts the engine audio, returns to paths[levelNo]
    /// and clears missionIndex. Free-flight restart then overrides the position.
    /// </summary>
    public void ResetAirCraft()
    {
        gameTimer.reset();
        //Helicopter 
        if (GameConstants.levelNo >= 0 && GameConstants.levelNo < 5)
        {
            mm = 7;
        }
        else
        {
            mm = 10;
        }

        ss = 0;
        MissionStatsDisplayMessage.transform.position = MissionStatsDisplayMessageOldPosition;
        // Velocity is cleared only while the body is still simulated, before it becomes kinematic.
        if (this.rigidbody.isKinematic == false)
        {
            this.rigidbody.velocity = new Vector3(0, 0, 0);
        }
        this.rigidbody.isKinematic = true;

        MeshRenderer[] chopper = this.gameObject.GetComponentsInChildren<MeshRenderer>();

        for (int h = 0; h < chopper.Length; h++)
        {
            chopper[h].enabled = true;
        }


        ScrollerBg.transform.GetChild(0).GetComponent<ScrollerDragScript>().Reset();
        heliScript.ResetHeli();
        heliScript.audio.Play();
        transform.position = this.paths[GameConstants.levelNo].position;
        transform.rotation = this.paths[GameConstants.levelNo].rotation;
        missionIndex = 0;

    }

    /// <summary>
    /// Shows a crash view if the run ended in a crash and fills the game-over labels. It then
    /// slides the message 9.1 units left over 2 s. iTween calls HideMissionStatMessage on this
    /// GameObject by name and passes callbackMethodName along, so that string must name a method on
    /// this object.
    /// </summary>
    public void ShowMissionStatMessage(string message, string callbackMethodName)
    {

        Debug.Log("Showing Mission Stats : " + message + "    " + callbackMethodName);

        if (GameConstants.isCrashed)
        {
            this.CrashCamera.enabled = true;
            this.AdjustCrashCamera();
        }
        this.CalculateGameOverCredentials();

        this.MissionStatsDisplayMessage.text = message;

        iTween.MoveBy(this.MissionStatsDisplayMessage.gameObject, iTween.Hash(
            "x",
            -9.1f,
            "time",
            2,
            "easetype",
            iTween.EaseType.easeOutBack,
            "oncomplete",
            "HideMissionStatMessage",
            "oncompletetarget",
            this.transform.gameObject,
            "oncompleteparams",
            callbackMethodName));
    }

    public void HideMissionStatMessage(string callbackMethodName)
    {
        // Slides the message back 9.1 units over 1.2 s and then invokes callbackMethodName on this
        // object with no argument. The two moves cancel out, and ResetAirCraft also restores the
        // saved position.
        iTween.MoveBy(this.MissionStatsDisplayMessage.gameObject, iTween.Hash(
            "x",
            9.1f,
            "time",
            1.2f,
            "delay",
            0,
            "easetype",
            iTween.EaseType.easeOutBack,
            "oncomplete",
            callbackMethodName,
            "oncompletetarget",
            this.transform.gameObject));
    }

    /// <summary>
    /// The ring phase ends here with only a log. The level still finishes through the
    /// "GansterRange" trigger.
    /// </summary>
    public void MissionAttack()
    {
        Debug.Log("Attack on Mission ...........");
    }

    /// <summary>
    /// Reached from the trigger's "Level Completed" message. It starts the finale, hides the level,
    /// shows the result caption with the HUD hidden, and shows the banner and interstitial unless
    /// ads were removed.
    /// </summary>
    public void MissionComplete()
    {

        Debug.Log("Mission Completed Called ");     

        if (this.CrashCamera != null)
        {
            this.CrashCamera.enabled = false;
        }

        levelCompletionAnimation();

        // selectedObjective is child 1 of the levelsArray entry, so its parent is the whole level
        // root, hurdles included. MoveToNextLevel reactivates it.
        this.selectedObjective.transform.parent.gameObject.SetActive(false); // deactivating target arrow

        this.FlyButton.gameObject.SetActive(false);

        GameConstants.isGameOver = true;
        GameConstants.isCrashed = false;
        this.Text_Over_Caption.text = "Level Completed";
        this.HideControls(false);        

        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0) // currently, if player did not buy premium
        {
            MoPubAds.showBanner();
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
    }

    /// <summary>
    /// Moves the finale camera first, then the craft. AdjustHeliPosition goes on to start the
    /// level's finale task.
    /// </summary>
    private void levelCompletionAnimation()
    {
        AdjustGOCcameraPosition();
        AdjustHeliPosition();
    }

    private void AdjustGOCcameraPosition()
    {

        if (GameObject.Find("GameOverCameraPosition"))
        {
            this.GameOverCamera.GetComponent<Camera>().enabled = true;
            this.GameOverCamera.transform.position = GameObject.Find("GameOverCameraPosition").transform.position;
            this.GameOverCamera.transform.eulerAngles = GameObject.Find("GameOverCameraPosition").transform.eulerAngles;
        }

    }

    // for making helicopter move

    private void AdjustHeliPosition()
    {
        // The heli is snapped to the drop point and made kinematic so physics does not move it
        // during the finale. SetMIssionTasks runs whether or not the marker exists.
        if (GameObject.Find("HeliDroppingPosition"))
        {
            GameObject HeliDroppingPosition = GameObject.Find("HeliDroppingPosition");
            transform.position = HeliDroppingPosition.transform.position;

            transform.eulerAngles = HeliDroppingPosition.transform.eulerAngles;
            transform.gameObject.rigidbody.isKinematic = true;

        }

        SetMIssionTasks();

    }

    /// <summary>
    /// Each marker object picks a finale, and more than one can run. Landing calls FinalGameOver
    /// after 2.5 s, and fire calls it 1.5 s after the first fire goes out. Rescue waits for
    /// RescuingPeopleObjectiveCompleted.
    /// </summary>
    private void SetMIssionTasks()
    {
        // Fire Extinguisher  
        if (GameObject.Find("isFire") && GameObject.Find("isFire").activeSelf)
        {
            StopFire();

        }

        if (GameObject.Find("isFireRescue") && GameObject.Find("isFireRescue").activeSelf)
        {
            RescuingPeople();
        }

        if (GameObject.Find("isLanding") && GameObject.Find("isLanding").activeSelf)
        {

            LandingGameObjective();

        }

    }

    private void LandingGameObjective()
    {
        Invoke("FinalGameOver", 2.5f);
    }

    /// <summary>
    /// Shows the ropes, then scales every rescued person to 9 and turns each to face "lookpoint".
    /// It plays their "Walk" animation and sets the public isCharacterMoving flag.
    /// </summary>
    private void RescuingPeople()
    {
        RopeFunction(true);
        for (int i = 0; i < peopleArr.Length; i++)
        {
            peopleArr[i].transform.localScale = new Vector3(9.0f, 9.0f, 9.0f);
           

            //Put Character to look at the rope when climbing to helicopter
            peopleArr[i].transform.LookAt(GameObject.Find("lookpoint").transform);

            peopleArr[i].animation.Play("Walk");
            isCharacterMoving = true;
        }

    }

    /// <summary>
    /// Public end point of the rescue finale. It schedules the game-over dialog 1.5 s later.
    /// </summary>
    public void RescuingPeopleObjectiveCompleted()
    {
        Invoke("FinalGameOver", 1.5f);
    }

    /// <summary>
    /// Shows the water and starts one shrinking coroutine per object tagged "Fire". The first fire
    /// to go out ends the finale.
    /// </summary>
    private void StopFire()
    {
        if (water)
        {
            water.SetActive(true);
        }
        GameObject[] FireArr = GameObject.FindGameObjectsWithTag("Fire");

        for (int i = 0; i < FireArr.Length; i++)
        {
            StartCoroutine(PutOutFire(FireArr[i]));
        }
    }

    private IEnumerator PutOutFire(GameObject target)
    {

        //Print as soon as the coroutine is started

        print("Reached the target. \n"+target.GetComponent<ParticleRenderer>().maxParticleSize);
        // Shrinks the particle size by 0.01 every 0.2 seconds. At or below 0.012 it stops, and
        // the first fire to go out schedules FinalGameOver, once for the finale.
        if (target.GetComponent<ParticleRenderer>().maxParticleSize >= 0.01f)
        {
            target.GetComponent<ParticleRenderer>().maxParticleSize = target.GetComponent<ParticleRenderer>().maxParticleSize - 0.01f;
        }

        
        //Wait for 0.2 seconds
        yield return new WaitForSeconds(0.2f);
        if (target.GetComponent<ParticleRenderer>().maxParticleSize >= 0.012f)
        {
            // Each step starts a fresh coroutine instead of looping. A size of 0.05 goes 0.04,
            // 0.03, 0.02, 0.01 across four 0.2 s waits, then falls below 0.012 and stops.
            StartCoroutine(PutOutFire(target));
        }
        else if (water && water.activeSelf && !IsInvoking("FinalGameOver"))
        {
            // One FinalGameOver a finale: a fire that goes out while it is pending, or after it
            // has hidden the water, does not schedule another.
            Invoke("FinalGameOver", 1.5f);
        }
        print("PutOutFire is now finished.");
    }

    /// <summary>
    /// Ends every finale. It turns off the finale camera, bumps the rating counter, and hides the
    /// water and ropes. It shows the game-over dialog, resets the craft and clears isGameOver so
    /// triggers and checks work on the next run.
    /// </summary>
    private void FinalGameOver()
    {
        if (GameOverCamera != null)
        {
            GameOverCamera.GetComponent<Camera>().enabled = false;
        }
        if (PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
        }
        if (water)
        {
            water.SetActive(false);
        }
        RopeFunction(false);

        // The prompt appears on every second finale and the counter then returns to 0. After "like
        // it" stores -1, the counter stays there.
        if (PlayerPrefs.GetInt("rateus", 0) == 2 && PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            // The dialog buttons stay locked until the rating dialog is closed through like-it or
            // not-now.
            EnableButtons(false);
            this.ratingDialog.SetActive(true);
            PlayerPrefs.SetInt("rateus", 0);
        }
        // With totalLevels 12, levels 0 to 10 offer Next and level 11 does not.
        if (GameConstants.levelNo < GameConstants.totalLevels - 1)
        {
            this.GameOverDialog.transform.FindChild("Over_NextButton").gameObject.SetActive(true);
        }
        else
        {
            this.GameOverDialog.transform.FindChild("Over_NextButton").gameObject.SetActive(false);
        }
        this.GameOverDialog.SetActive(true);
        this.ResetAirCraft();       
        GameConstants.isGameOver = false;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reached through the message callback after a time-out or a wrong ring. It hides the HUD and
    /// crash camera, shows "Level Failed" with Next hidden, and resets the craft, then shows ads
    /// unless they were removed.
    /// </summary>
    public void MissionFailed()
    {       

        Debug.Log("Mission Failed ");
        GameConstants.isGameOver = true;
        this.HideControls(false);

        if (this.CrashCamera != null)
        {
            this.CrashCamera.enabled = false;
        }

        this.Text_Over_Caption.text = "Level Failed";
        this.GameOverDialog.SetActive(true);

        this.GameOverDialog.transform.FindChild("Over_NextButton").gameObject.SetActive(false);

        // Drag is lowered to 0.01 on failure. ResetAirCraft then freezes the body anyway.
        this.transform.rigidbody.drag = 0.01f;
        if (GameConstants.CurrentGameMode != GameMode.FreeFlightMode)
        {
            this.selectedObjective.SetActive(false);
            this.FlyButton.gameObject.SetActive(false);
        }
        this.ResetAirCraft();

        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0) // currently, if player did not buy premium
        {
            MoPubAds.showBanner();            
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
    }

    /// <summary>
    /// Formats elapsed seconds as minutes:seconds without padding; for example, 125 shows "2:5".
    /// When nothing has elapsed, all three labels keep their previous text. On success totalCoins
    /// already includes this run's coins.
    /// </summary>
    public void CalculateGameOverCredentials()
    {

        int elapsedTime = gameTimer.GetElapsedTime();
        if (elapsedTime > 0)
        {
            Over_Text_Time.text = (elapsedTime / 60) + ":" + (elapsedTime % 60);
            Text_TotalCoins.text = GameConstants.totalCoins + string.Empty;
            Text_Coins.text = currentCoins + string.Empty;
        }
    }

    /// <summary>
    /// Storing -1 stops FinalGameOver from counting, so the prompt never returns. On Android it
    /// also opens the rating link.
    /// </summary>
    public void likeItButton_OnClickListener(GameObject sender)
    {
        PlayerPrefs.SetInt("rateus", -1);
        PlayerPrefs.Save();
        this.ratingDialog.SetActive(false);
        if (Application.platform == RuntimePlatform.Android)
        {
            AGameUtils.rateUsLink();
        }
        this.EnableButtons(true);
        this.PlayButtonSound();
    }

    /// <summary>
    /// Resets the counter to 0, so the prompt can return two finales later.
    /// </summary>
    public void notNowButton_OnClickListener(GameObject sender)
    {
        this.ratingDialog.SetActive(false);
        this.EnableButtons(true);
        PlayerPrefs.SetInt("rateus", 0);
        PlayerPrefs.Save();

        this.PlayButtonSound();
    }

    public void EnableButtons(bool val)
    {
        // Menu and Restart are fetched without a check. Next is looked up first and skipped if the
        // child is missing.
        this.GameOverDialog.transform.FindChild("Over_MenuButton").GetComponent<DialogButton>().SetActive(val);
        this.GameOverDialog.transform.FindChild("Over_RestartButton").GetComponent<DialogButton>().SetActive(val);
        if (this.GameOverDialog.transform.FindChild("Over_NextButton") != null)
        {
            this.GameOverDialog.transform.FindChild("Over_NextButton").GetComponent<DialogButton>().SetActive(val);
        }
    }

    /// <summary>
    /// The HUD is hidden after timeScale becomes 0, so HideControls leaves the objective marker as
    /// it was. Frozen time also halts WaitForSeconds and the countdown's elapsed-time source.
    /// </summary>
    public void PauseButton_OnClick(GameObject sender)
    {
        pause = true;
        this.GamePauseDialog.SetActive(true);
        this.PauseButton.SetActive(false);

        this.TransparentBackground.SetActive(true);

        Time.timeScale = 0;
        this.HideControls(false);

        this.PlayButtonSound();
    }

    /// <summary>
    /// HideControls runs before timeScale returns to 1, so the objective marker again keeps its
    /// state.
    /// </summary>
    public void ResumeButton_OnClick(GameObject sender)
    {
        this.PauseButton.SetActive(true);
        this.GamePauseDialog.SetActive(false);

        this.TransparentBackground.SetActive(false);
        this.HideControls(true);
        Time.timeScale = 1;

        this.PlayButtonSound();
    }

    public void MenuButton_OnClick(GameObject sender)
    {
        Time.timeScale = 1;
        this.PlayButtonSound();
        Application.LoadLevel("MainMenu");

        // An interstitial is shown only when the menu is reached from the pause dialog.
        if (pause)
        {
            if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0) // currently, if player did not buy premium
            {
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            }
            pause = false;
        }
    }


    /// <summary>
    /// Refreshes per-level scene state after levelNo changes. It re-hides the police spotlight and
    /// moves AttackAction and the finale camera onto the new level's markers.
    /// </summary>
    private void UpdateGame()
    {
        resetValues();
        if (GameObject.Find("AAMPosition"))
        {
            this.AttackAction.transform.position = GameObject.Find("AAMPosition").transform.position;
            this.AttackAction.transform.eulerAngles = GameObject.Find("AAMPosition").transform.eulerAngles;
        }
        if (GameObject.Find("GameOverCameraPosition"))
        {
            this.GameOverCamera.transform.position = GameObject.Find("GameOverCameraPosition").transform.position;
            this.GameOverCamera.transform.eulerAngles = GameObject.Find("GameOverCameraPosition").transform.eulerAngles;
        }
    }

    private void CallingAds()
    {

    }

    /// <summary>
    /// levelNo is advanced unless this is the last level, and it changes before any other step.
    /// UpdateMissions, UpdateGame, ResetAirCraft and MoveToNextLevel all therefore act on the new
    /// level, including its 7- or 10-minute limit. Coins, sensor, timer and damage are cleared, and
    /// the craft waits for Fly.
    /// </summary>
    public void GameOver_NextButton_OnClick(GameObject sender)
    {
        Debug.Log("### Ads    Loaded AdNetworks isAdsEnabled");
        Debug.Log("### Ads    Loaded AdNetworks");
        CallingAds();

        Time.timeScale = 1;
        GameConstants.Reset();
        gameTimer.reset();
        if (GameConstants.levelNo < GameConstants.totalLevels - 1)
        {
            GameConstants.levelNo++;
        }
        if (GameConstants.CurrentGameMode != GameMode.FreeFlightMode)
        {
            this.UpdateMissions(true);
        }
        else
        {
            this.UpdateMissions(false);
        }
        this.UpdateGame();
        this.currentCoins = 0;
        GameObject.Find("Sensor").GetComponent<Sensor>().Reset();
        this.FlyButton.gameObject.SetActive(true);
        this.GameOverDialog.SetActive(false);
        this.HideControls(false);
        this.ResetAirCraft();
        this.MoveToNextLevel();
        transform.GetComponent<BBHeliDamageControl>().Reset();
        this.PlayButtonSound();
    }

    /// <summary>
    /// Replays the current level. Career mode returns to paths[levelNo] and waits for Fly, while
    /// free flight resumes flying at once. Constants, sensor, timer, coins and damage are reset
    /// either way.
    /// </summary>
    public void RestartButton_OnClick(GameObject sender)
    {
        if (pause)
        {
            if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0) // currently, if player did not buy premium
            {
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            }
            pause = false;
        }

        Time.timeScale = 1;
        GameConstants.Reset();
        GameObject.Find("Sensor").GetComponent<Sensor>().Reset();
        this.PauseButton.SetActive(true);
        this.ScrollerBg.SetActive(true);

        this.GameOverDialog.SetActive(false);
        this.GamePauseDialog.SetActive(false);

        this.TransparentBackground.SetActive(false);

        if (GameConstants.isAdsEnabled)
        {
            CallingAds();
            Debug.Log("### Ads    Loaded AdNetworks");
        }
        this.gameTimer.reset();
        this.currentCoins = 0;
        if (GameConstants.CurrentGameMode != GameMode.FreeFlightMode)
        {

            this.ResetAirCraft();
            this.FlyButton.gameObject.SetActive(true);
            this.HideControls(false);
            this.MoveToNextLevel();

        }
        else
        {
            if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0) // currently, if player did not buy premium
            {
                MoPubAds.hideBanner();
            }
            this.ResetAirCraft();
            this.joyStickController.SetActive(true);
            this.rigidbody.isKinematic = false;
            this.gameTimer.StartTimer();

            this.HideControls(true);
            // Restart in free flight draws from paths 0 to 6 only, again taking both position and
            // rotation from the one path drawn.
            Transform spawn = this.paths[UnityEngine.Random.Range(0, 7)];
            transform.position = spawn.position;
            transform.rotation = spawn.rotation;
        }
        transform.GetComponent<BBHeliDamageControl>().Reset();
        this.PlayButtonSound();
    }

    /// <summary>
    /// Flips y from a bottom-left screen origin to the top-left origin that Rect coordinates use.
    /// For example, with Screen.height 800, y 100 becomes 700 before the Contains test.
    /// </summary>
    private bool isInBounds(Rect rect, Vector2 position)
    {
        Vector2 p = new Vector2(position.x, Screen.height - position.y);
        return rect.Contains(p);
    }

    /// <summary>
    /// Each call adds a new AudioSource to this GameObject. It is set to play once, only on
    /// request, with logarithmic rolloff.
    /// </summary>
    public AudioSource CreateAudioSource(AudioClip clip)
    {
        AudioSource audioSrc = this.gameObject.AddComponent<AudioSource>();
        audioSrc.clip = clip;
        audioSrc.playOnAwake = false;
        audioSrc.loop = false;
        audioSrc.rolloffMode = AudioRolloffMode.Logarithmic;
        audioSrc.Stop();
        return audioSrc;
    }

    private Timer CreateTimer(int delay_)
    {
        // Clones the scene's "Timer" object at the origin. The prototype must be active for
        // GameObject.Find to see it, and each call makes a separate clone.
        Transform ts = (Transform)Instantiate(GameObject.Find("Timer").transform, Vector3.zero, Quaternion.identity);
        Timer tm = ts.GetComponent<Timer>();
        tm.SetTimeDuration(delay_);
        return tm;
    }


}
