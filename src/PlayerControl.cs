/*
 * Drives the swimming player. Update runs a small state machine (idle, alive, dead, none). While
 * alive, onAlive reads joystick and accelerometer input, smooths it, pitches and yaws the root,
 * moves it through the CharacterController, clamps its height, tilts and bobs the body mesh,
 * switches engine smoke, and feeds the Animator. Static AceEvents hooks (subscribed in OnEnable,
 * removed in OnDisable) show or hide the child objects on respawn and game end. The trigger
 * callbacks work by collider tag and name. They change score, health fill, sounds and camera shake
 * through the IngameUiManager, SoundManager and jetPlane singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerControl : MonoBehaviour
{
    public int cameraFov = 55;
    [HideInInspector]
    public bool useAcceleometer = false;
    /// <summary>
    /// Largest pitch, in degrees, that onAlive gives the root; the smoothed tilt input is remapped
    /// between +bendXAngle and -bendXAngle.
    /// </summary>
    public float bendXAngle = 30;
    public float camLookAngle = 4;
    /// <summary>
    /// Rate for every input Lerp in onAlive, used as t = deltaTime * smoothLerpVal. At 30 fps and
    /// 10, t is about 0.33, so each frame closes about a third of the gap to the raw input.
    /// </summary>
    public float smoothLerpVal = 10;
    public float camZoffset = -8.24f;
    /// <summary>
    /// Multiplier on sideways (strafe) movement in onAlive.
    /// </summary>
    [Range(0, 2)]
    public float HorizontalSpeed = 1;
    /// <summary>
    /// Multiplier on forward movement in onAlive; while it stays at its default of 0, joystick Y
    /// bends the body but does not move the player.
    /// </summary>
    [Range(0, 2)]
    public float VerticalSpeed;

    /// <summary>
    /// Chooses which Update branch runs; set by Start, the AceEvents handlers and the danger
    /// countdown.
    /// </summary>
    public playerStates currenPlayerState;
    /// <summary>
    /// Assigned in Start, not Awake, so other scripts reading it before this Start runs get null.
    /// </summary>
    public static PlayerControl instance = null;
    public Transform bodyTranfrom;
    public Transform thisTranfrom;
    public Text FoodPlaceText;

    private Rigidbody rigidBody;
    private Camera playerCam;

    private bool IsPlayerInDanger;
    /// <summary>
    /// Danger countdown, reset to 10 in OnEnable. It drops by 0.5 per second while IsPlayerInDanger
    /// is set, so 20 seconds of danger takes it to zero and kills the player.
    /// </summary>
    private float PlayerisOutOfMission;
    public Vector4 worldsLimits;
    public CharacterController controller;
    public Transform heli_TopRotar;
    public float Heli_fanRoatationValue;

    public Transform camTarget;
    private SmoothFollow CamScript;

    private int selectedMode;
    private float TargetAxis;

    public GameObject gate;
    public float DetectAreaStayedTime;

    private float bendX;
    private float bendZ;
    /// <summary>
    /// Vertical bounds that the root position is clamped into after each move in onAlive.
    /// </summary>
    public float MinYlimit;
    public float MaxYlimit;
    private float mobileVertical;
    private float RemapVertical2;
    /// <summary>
    /// Yaw in degrees applied each alive frame by RotateAround; the value is per frame, not per
    /// second.
    /// </summary>
    private float SmoothRotationValue;
    private float SmoothHorizontal2Value;
    private float SmoothHorizontal1Value;
    [SerializeField]
    private float smoothVertical1Value;
    private AudioSource EngineSound;
    private float XVelocity;
    private float YVelocity;
    private float smootDampRef;
    private float smoothDampRef;
    private float smoothAccel;
    public static int SelectedAccelMode;
    /// <summary>
    /// These four axes are overwritten each alive frame, so values set from outside last only until
    /// the next onAlive.
    /// </summary>
    public float horizontal1;
    public float Vertical1;
    public float horizontal2;
    public float Vertical2;
    public float Vertical2RealJoy;
    /// <summary>
    /// Set by the FoodToPlace trigger; the Key pickup only succeeds once it is true.
    /// </summary>
    private bool KeyActive;
    public GameObject SpeedParticle;
    public GameObject FlashLight;
    public GameObject Current;
    public GameObject OxygenCollectPartical;
    public GameObject Blood;
    /// <summary>
    /// Captured in OnEnable and includes this object's own transform, which the respawn and
    /// game-end loops skip.
    /// </summary>
    private Transform[] Children;
    public ParticleSystem[] engineSmokeParticles;
    public Color engineSmokActiveColor;
    public Color engineSmokeNormalColor;
    /// <summary>
    /// Base start size for the smoke particles. The smoke is drawn at 0.9 times this normally and
    /// at 1.2 times while speeding.
    /// </summary>
    private float engineParticleSize;
    private AutoCam Autocam;
    public AccelerometerMovement AccelScript;
    public float camHeight;
    private float rawVertical2;
    /// <summary>
    /// Time of the last accelerometer sample, used to throttle sampling in onAlive.
    /// </summary>
    private float lastInputTime;
    public GameObject playerAnim;

    void OnEnable()
    {
        OxygenCollectPartical = GameObject.FindWithTag("OxygenCollect");
        AccelScript = FindObjectOfType<AccelerometerMovement>();
        // Besides capping the frame rate, this value of 30 is read back as the sideways movement
        // scale in onAlive.
        Application.targetFrameRate = 30;
        // These three subscriptions are paired with the removals in OnDisable, so a disabled
        // player stops reacting to the static events.
        AceEvents.OnPlayerRespawn += OnPlayerRespawn;
        AceEvents.OnGameEnd += OnGameEnd;
        AceEvents.OnMissionComplete += OnMissionComplete;
        Children = GetComponentsInChildren<Transform>();
        playerCam = FindObjectOfType<Camera>();
        // The loop keeps only the last system's startSize, so all smoke systems share that base.
        // With an empty array the base stays 0.
        foreach (var item in engineSmokeParticles)
        {
            engineParticleSize = item.startSize;
        }
        // Each enable restarts the danger countdown at 10 and clears the danger flag.
        PlayerisOutOfMission = 10.0f;
        IsPlayerInDanger = false;
        // Raised only when it has subscribers, because invoking a null delegate would throw.
        if (AceEvents.MissionInfoDisable != null)
        {
            AceEvents.MissionInfoDisable(null, null);
        }
    }

    void OnDisable()
    {
        // safe to unsubscribe
        AceEvents.OnPlayerRespawn -= OnPlayerRespawn;
        AceEvents.OnGameEnd -= OnGameEnd;
        AceEvents.OnMissionComplete -= OnMissionComplete;
    }

    /// <summary>
    /// Goes idle four seconds after a mission completes, through a coroutine on this component, so
    /// input stops only after the delay.
    /// </summary>
    void OnMissionComplete(object obj, EventArgs args)
    {
        // a delay before returning back to idle
        StartCoroutine(AceHelper.waitThenCallback(4, delegate ()
        {
            currenPlayerState = playerStates.idle;
        }));
    }

    /// <summary>
    /// Reactivates every child captured in OnEnable except the root, restarts the background loop,
    /// then resumes alive control.
    /// </summary>
    void OnPlayerRespawn(object obj, EventArgs args)
    {
        // turn on renderers
        AceEvents.playloopsounds("BG_MUSIC", null);
        foreach (Transform eachChild in Children)
        {
            if (eachChild != transform)
            {
                eachChild.gameObject.SetActive(true);
            }
        }
        currenPlayerState = playerStates.alive;
    }
    /// <summary>
    /// Freezes control and hides all captured children. The root stays active, so this script keeps
    /// running and can be respawned.
    /// </summary>
    void OnGameEnd(object obj, EventArgs args)
    {
        currenPlayerState = playerStates.idle;

        foreach (Transform eachChild in Children)
        {
            if (eachChild != transform)
            {
                eachChild.gameObject.SetActive(false);
            }
        }
    }
    void Start()
    {
        // GameObject.FindWithTag finds only active objects. The Shock and Blood objects must
        // therefore be active when Start runs, or the SetActive calls below throw.
        Current = GameObject.FindWithTag("Shock");
        Blood = GameObject.FindWithTag("Blood");
        Blood.SetActive(false);
        Current.SetActive(false);
        FlashLight = GameObject.FindWithTag("light");
        // The light-tagged object is optional and is only hidden when found.
        if (FlashLight)
        {
            FlashLight.SetActive(false);
        }
        thisTranfrom = transform;
        // init singleton instance
        instance = this;
        // Points the scene's SmoothFollow camera at camTarget. This needs a SmoothFollow in the
        // scene.
        CamScript = FindObjectOfType<SmoothFollow>();
        CamScript.target = camTarget;

        // Sets the same slow smoke look that onAlive restores when forward input drops below 0.6.
        foreach (var item in engineSmokeParticles)
        {

            item.startSize = engineParticleSize * 0.9f;
            item.startColor = engineSmokeNormalColor;
            item.gravityModifier = 0.1f;

        }
        currenPlayerState = playerStates.alive;
        Vertical2 = 0.1f; // so the can move in pit;

    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Runs the per-frame state machine. Only the alive state moves the player, and dead passes to
    /// none after raising game end once.
    /// </summary>
    void Update()
    {
        switch (currenPlayerState)
        {
            case playerStates.idle:
                // idling player
                break;
            case playerStates.alive:
                onAlive();
                if (IsPlayerInDanger)
                {
                    // Runs only while in danger. From 10 at 0.5 per second the countdown lasts 20
                    // seconds, and each frame's value is pushed to the UI.
                    PlayerisOutOfMission -= 0.5f * Time.deltaTime;
                    if (AceEvents.MisionInfoTimeSet != null)
                    {
                        AceEvents.MisionInfoTimeSet(PlayerisOutOfMission, null);
                    }
                }
                // Checked on every alive frame, so any value at or below zero ends the run on the
                // next frame.
                if (PlayerisOutOfMission <= 0)
                {
                    currenPlayerState = playerStates.dead;
                }
                break;
            case playerStates.dead:
                if (AceEvents.OnGameEnd != null)
                {
                    AceEvents.OnGameEnd(null, null);
                }
                currenPlayerState = playerStates.none;
                break;
            case playerStates.none:

                break;
        }

    }

    /// <summary>
    /// Turns the current input into motion, body tilt, smoke effects and animation for one frame,
    /// in that order.
    /// </summary>
    void onAlive()
    {
        // Any time scale other than 1 skips the whole frame, so the 0.5 slow-down from HelpBooster
        // freezes player control until helpoff restores 1.
        if (Time.timeScale != 1f)
        {
            return;
        }
        // The on-screen joystick below replaces horizontal1 and Vertical1. horizontal2 keeps this
        // value only on frames where accelerometer sampling is skipped.
        horizontal1 = CrossPlatformInputManager.GetAxis("Horizontal");
        Vertical1 = CrossPlatformInputManager.GetAxis("Vertical");
        horizontal2 = CrossPlatformInputManager.GetAxis("Horizontal2");

        rawVertical2 = CrossPlatformInputManager.GetAxis("Vertical2") * (-1);
        if (rawVertical2 > 0.1f)
        {
            Vertical2 = Vertical2 + Time.deltaTime * 2;
        }
        else if (rawVertical2 < -0.1f)
        {
            Vertical2 = Vertical2 - Time.deltaTime * 2;
        }
        Vertical2 = Mathf.Clamp(Vertical2, -1f, 1f);

        // Joystick X is negated, so pushing right gives a negative strafe value.
        horizontal1 = -JoystickMobile.delta.x;
        Vertical1 = JoystickMobile.delta.y;
        // The accelerometer is sampled only when more than 0.01 s has passed; at 30 fps (about
        // 0.033 s per frame) this passes every frame.
        if (Time.timeSinceLevelLoad - lastInputTime > 0.01f)
        {
            horizontal2 = Input.acceleration.x;
            smoothAccel = Input.acceleration.y;
            lastInputTime = Time.timeSinceLevelLoad;
        }
        // selectedMode chooses between two device-tilt ranges for forward pitch; the result
        // replaces any earlier Vertical2 value.
        if (selectedMode == 30)
        {
            Vertical2 = ExtensionMethods.Remap(smoothAccel, -0.7f, -1, 1, -1);
        }
        else
        {
            Vertical2 = ExtensionMethods.Remap(smoothAccel, -0.6f, -0.9f, 1, -1);
        }

        // Keeps the pitch input in [-1, 1] however far the device is tilted past the mapped range.
        Vertical2 = Mathf.Clamp(Vertical2, -1f, 1f);

        // Sideways tilt under 0.05 is treated as zero and decays the turn smoothly, so small
        // sensor noise does not rotate the player.
        if (Mathf.Abs(horizontal2) < 0.05f)
            SmoothHorizontal2Value = Mathf.Lerp(SmoothHorizontal2Value, 0, Time.deltaTime * smoothLerpVal);
        else
            SmoothHorizontal2Value = Mathf.Lerp(SmoothHorizontal2Value, horizontal2, Time.deltaTime * smoothLerpVal);

        smoothVertical1Value = Mathf.Lerp(smoothVertical1Value, Vertical1, Time.deltaTime * smoothLerpVal);
        SmoothHorizontal1Value = Mathf.Lerp(SmoothHorizontal1Value, horizontal1, Time.deltaTime * smoothLerpVal);
        RemapVertical2 = Mathf.Lerp(RemapVertical2, Vertical2, Time.deltaTime * smoothLerpVal);

        float pitch = ExtensionMethods.Remap(RemapVertical2, -1, 1, bendXAngle, -bendXAngle);

        // Keeps the current yaw and roll and only blends the pitch. With t = deltaTime, about 3%
        // of the remaining angle closes per frame at 30 fps.
        Quaternion targetRotation = Quaternion.Euler(new Vector3(pitch, thisTranfrom.eulerAngles.y, thisTranfrom.eulerAngles.z));
        thisTranfrom.rotation = Quaternion.Slerp(thisTranfrom.rotation, targetRotation, Time.deltaTime);


        // Sideways step is scaled by deltaTime * 30. At 30 fps that is about 1, so full joystick
        // with HorizontalSpeed 1 moves about 1 unit per frame. Forward uses 50 instead.
        Vector3 movement = thisTranfrom.right * SmoothHorizontal1Value * HorizontalSpeed * Time.deltaTime * Application.targetFrameRate;
        movement = movement + thisTranfrom.forward * smoothVertical1Value * VerticalSpeed * Time.deltaTime * 50;
        // With t = deltaTime * 50, t is about 1.67 at 30 fps. Mathf.Lerp clamps t to 1, so this
        // takes the target value at once. Example: tilt 0.5 gives 1, then 2 degrees of yaw this
        // frame.
        SmoothRotationValue = Mathf.Lerp(SmoothRotationValue, SmoothHorizontal2Value * 2f, Time.deltaTime * 50);
        // The axis is world up through a point straight above the player, so it also passes
        // through the player: this is a yaw in place.
        thisTranfrom.RotateAround(thisTranfrom.position + Vector3.up * 10, Vector3.up, SmoothRotationValue * 2f);

        // update body rotation according to movement
        bendX = RemapVertical2 * 25;
        bendX += smoothVertical1Value * 25;
        // Example: RemapVertical2 0.3 and forward 0.4 give 7.5 + 10 = 17.5 degrees, clamped to 12.
        bendX = Mathf.Clamp(bendX, -12, 12);
        // getting bend on Z axis
        bendZ = SmoothHorizontal2Value * -50 + SmoothHorizontal1Value * -50;
        // Example: turn 0.3 and strafe 0.3 give -15 + -15 = -30, clamped to -20 degrees of roll.
        bendZ = Mathf.Clamp(bendZ, -20, 20);
        // calling perlein noise
        float perlinVal = ExtensionMethods.Remap(Mathf.PerlinNoise(0, Time.timeSinceLevelLoad), 0, 1, -1, 1);

        // One noise value drives both a small pitch wobble here and the vertical bob below, so the
        // two stay in step.
        Vector3 rotationTarget = new Vector3(bendX + perlinVal, 0, bendZ);

        bodyTranfrom.localRotation = Quaternion.Slerp(bodyTranfrom.localRotation, Quaternion.Euler(rotationTarget), Time.deltaTime * 10);
        bodyTranfrom.localPosition = new Vector3(0, perlinVal / 2.5f, 0);

        // The move goes through the CharacterController, so it is stopped by colliders, unlike the
        // direct position write that follows.
        controller.Move(movement);

        // Writes the height straight back into [MinYlimit, MaxYlimit] after the move, keeping x
        // and z.
        thisTranfrom.position = new Vector3(thisTranfrom.position.x, Mathf.Clamp(thisTranfrom.position.y, MinYlimit, MaxYlimit),
            thisTranfrom.position.z);

        // Turns on at 0.7 or more and off only below 0.6. Between the two the state is kept, so
        // the effect does not flicker near one threshold.
        if (Vertical1 >= 0.7f)
        {
            if (!SpeedParticle.activeSelf)
            {
                SpeedParticle.SetActive(true);
                foreach (var item in engineSmokeParticles)
                {
                    // The 100-particle burst and the bigger, weightless, active-colour smoke
                    // happen once, when the speed effect switches on.
                    item.Emit(100);
                    item.gravityModifier = 0;
                    item.startSize = engineParticleSize * 1.2f;
                    item.startColor = engineSmokActiveColor;
                }
            }

        }
        else if (Vertical1 < 0.6f)
        {
            if (SpeedParticle.activeSelf)
            {
                SpeedParticle.SetActive(false);
                foreach (var item in engineSmokeParticles)
                {

                    item.startSize = engineParticleSize * 0.9f;
                    item.startColor = engineSmokeNormalColor;
                    item.gravityModifier = 0.1f;

                }
            }

        }
        // Passes the unsmoothed joystick values, so the animation reacts faster than the movement.
        swim(horizontal1, Vertical1);
    }
    #region "Player Function"
    /// <summary>
    /// Linear remap from [a1, a2] to [b1, b2]; for example, remap(5, 0, 10, 0, 100) gives 50.
    /// </summary>
    private float remap(float s, float a1, float a2, float b1, float b2)
    {
        return b1 + (s - a1) * (b2 - b1) / (a2 - a1);
    }

    /// <summary>
    /// Inclusive at both ends: number equal to min or max returns true.
    /// </summary>
    private bool isInRange(float number, float min, float max)
    {
        bool ret = false;
        if (number >= min && number <= max)
        {
            ret = true;
        }

        return ret;
    }

    private void swim(float x, float y)
    {
        // Looks up the Animator on playerAnim on every call.
        playerAnim.GetComponent<Animator>().SetFloat("XVal", x);
        playerAnim.GetComponent<Animator>().SetFloat("YVal", y);
    }

    /// <summary>
    /// Called by name through Invoke five seconds after Level5Gear is touched, so renaming it
    /// breaks that delay.
    /// </summary>
    private void Level5MerMaid()
    {
        IngameUiManager.instance.showlevelCompletePopUp();
    }
    #endregion
    //...........Player Trigger Functions.............//  


    private void CurrentOff()
    {
        // Called by name through Invoke three seconds after a CurrentFish hit turns the shock
        // effect on.
        Current.SetActive(false);
    }

    /// <summary>
    /// Tag check, name switch and substring checks all run in turn, so one collider can match more
    /// than one of them and apply every matching effect.
    /// </summary>
    private void OnTriggerEnter(Collider Hit)
    {
        if (Hit.tag == "Enemy")
        {

            // For these enemies the FishScript sits on the collider's grandparent. The three named
            // ones carry it on themselves and lose health through the name check near the end.
            if (Hit.gameObject.name != "Crab" && Hit.gameObject.name != "MerManSwim" && Hit.gameObject.name != "MerManIdle")
            {
                // Needs the collider to have a parent and grandparent, or the parent.parent access
                // throws.
                if (Hit.transform.parent.parent.name == "CurrentFish")
                {
                    SoundManager.instance.PlayOneShot(SoundManager.Sounds.CURRENT);
                    Current.SetActive(true);
                    Invoke("CurrentOff", 3f);
                    IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Current");
                }
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
                IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("FishAttack");
                jetPlane.instance.ShakeCamera(0.1f);
                // Stops the fish's waypoint patrol and flags it as attacking.
                Hit.transform.parent.parent.GetComponent<FishScript>().wayPointMainObj.SetActive(false);
                Hit.transform.parent.parent.GetComponent<FishScript>().attackPlayer = true;
                Hit.transform.parent.parent.GetComponent<FishScript>().stopAttacking = true;
                IngameUiManager.instance.fishAttack("attack");
            }
            else
            {
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
                jetPlane.instance.ShakeCamera(0.1f);

                Hit.GetComponent<FishScript>().wayPointMainObj.SetActive(false);
                Hit.GetComponent<FishScript>().attackPlayer = true;
                Hit.GetComponent<FishScript>().stopAttacking = true;
                IngameUiManager.instance.fishAttack("attack");
            }
        }
        switch (Hit.name)
        {
            case "Oxygen":
                IngameUiManager.instance.ingameScore += 100;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                // Reuses one particle object: switching it off, moving it and switching it on
                // again restarts it at the pickup.
                OxygenCollectPartical.SetActive(false);
                OxygenCollectPartical.transform.position = Hit.transform.position;
                OxygenCollectPartical.SetActive(true);
                Destroy(Hit.gameObject);
                IngameUiManager.instance.healthFillBar.fillAmount += 0.2f;
                break;
            case "Food":
                IngameUiManager.instance.ingameScore += 1000;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                Destroy(Hit.gameObject);
                IngameUiManager.instance.showlevelCompletePopUp();
                break;
            case "IronBall":
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.HIT);
                IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("HitObjects");
                jetPlane.instance.ShakeCamera(0.3f);
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
                IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
                IngameUiManager.instance.healthFillBar.fillAmount -= 0.3f;
                break;
            case "SuddenIronBall":
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.HIT);
                IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("HitObjects");
                jetPlane.instance.ShakeCamera(0.3f);
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
                IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
                IngameUiManager.instance.healthFillBar.fillAmount -= 0.3f;
                break;
            // Makes the food button fully opaque white as a sign that it can be used here.
            case "FoodPlace":
                IngameUiManager.instance.FoodActiveButton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                break;
            case "FoodToPlace":
                KeyActive = true;
                IngameUiManager.instance.showNotification("Now Collect The Key");
                Debug.Log("done");
                // Requires an active object tagged Shark; it stops patrolling and heads for its
                // target object.
                GameObject.FindWithTag("Shark").GetComponent<FishScript>().wayPointMainObj.SetActive(false);
                GameObject.FindWithTag("Shark").GetComponent<FishScript>().moveTowardsTheObject = true;
                IngameUiManager.instance.FoodActiveButton.SetActive(false);
                break;
            case "Key":
                // Without the earlier FoodToPlace trigger, the key stays in the world and only a
                // hint is shown.
                if (KeyActive)
                {
                    Destroy(Hit.gameObject);
                    IngameUiManager.instance.ingameScore += 1000;
                    IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                    IngameUiManager.instance.FoodActiveButton.SetActive(false);
                    IngameUiManager.instance.showlevelCompletePopUp();
                    SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                }
                else
                {
                    IngameUiManager.instance.showNotification("First Place The Food");
                }
                break;
            case "Gear1":
                // Writes the collider's own name into its LevelObjectsScript.
                Hit.gameObject.GetComponent<LevelObjectsScript>().objectName = Hit.name;
                break;
            case "Spike":
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.HIT);
                IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("HitObjects");
                jetPlane.instance.ShakeCamera(0.3f);
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
                IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
                IngameUiManager.instance.healthFillBar.fillAmount -= 0.1f;
                break;
            case "MapTresureBox":
                IngameUiManager.instance.ingameScore += 1000;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                Destroy(Hit.gameObject);
                IngameUiManager.instance.showlevelCompletePopUp();
                break;
            case "StarFish":
                IngameUiManager.instance.ingameScore += 1000;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                Destroy(Hit.gameObject);
                IngameUiManager.instance.showlevelCompletePopUp();
                break;
            case "Level5Gear":
                Hit.gameObject.GetComponent<LevelObjectsScript>().objectName = Hit.name;
                Invoke("Level5MerMaid", 5.0f);
                break;
            case "FlashLight":
                IngameUiManager.instance.ingameScore += 1000;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                Destroy(Hit.gameObject);
                IngameUiManager.instance.showlevelCompletePopUp();
                break;
            case "HalfMap":
                IngameUiManager.instance.ingameScore += 1000;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                Destroy(Hit.gameObject);
                IngameUiManager.instance.showlevelCompletePopUp();
                break;
            case "Gun":
                IngameUiManager.instance.ingameScore += 1000;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                Destroy(Hit.gameObject);
                IngameUiManager.instance.showlevelCompletePopUp();
                break;
            case "Gold":
                IngameUiManager.instance.ingameScore += 1000;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                Destroy(Hit.gameObject);
                IngameUiManager.instance.showlevelCompletePopUp();
                break;
            case "BigOxygenTank":
                IngameUiManager.instance.ingameScore += 1000;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                Destroy(Hit.gameObject);
                IngameUiManager.instance.showlevelCompletePopUp();
                break;
            // Unlike the other hazards, the whale plays no PAIN sound.
            case "Whale":
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.HIT);
                IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("HitObjects");
                jetPlane.instance.ShakeCamera(0.3f);
                IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
                IngameUiManager.instance.healthFillBar.fillAmount -= 0.3f;
                break;
            case "LightCollect":
                IngameUiManager.instance.ingameScore += 200;
                IngameUiManager.instance.ingameScoreText.text = IngameUiManager.instance.ingameScore.ToString();
                SoundManager.instance.PlayOneShot(SoundManager.Sounds.OXYGEN);
                Destroy(Hit.gameObject);
                // The only pickup that calls FlashLightOffFunc and sets IncreasedValue.
                IngameUiManager.instance.FlashLightOffFunc();
                IngameUiManager.instance.IncreasedValue = true;
                break;
            case "TiltPopUp":
                IngameUiManager.instance.TiltPopUp();
                break;
            case "JoyStickPopUp":
                IngameUiManager.instance.JoyStickPopUp();
                break;
            case "OxeygenPopUp":
                IngameUiManager.instance.OxeygenPopUp();
                break;

        }
        // Substring matches run after and separately from the switch, so names like "Rod2" or
        // "BigStone" count as hazards.
        if (Hit.name.Contains("Rod"))
        {
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
            IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("HitObjects");
            jetPlane.instance.ShakeCamera(0.2f);
            IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
            IngameUiManager.instance.healthFillBar.fillAmount -= 0.2f;
        }
        if (Hit.name.Contains("Stone"))
        {
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.HIT);
            jetPlane.instance.ShakeCamera(0.3f);
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
            IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("HitObjects");
            IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
            IngameUiManager.instance.healthFillBar.fillAmount -= 0.3f;
        }
        if (Hit.name.Contains("Fountain"))
        {
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.HIT);
            IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("HitObjects");
            jetPlane.instance.ShakeCamera(0.3f);
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
            IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
            IngameUiManager.instance.healthFillBar.fillAmount -= 0.2f;
        }
        if (Hit.name.Contains("IceStack"))
        {
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.HIT);
            IngameUiManager.instance.player.transform.GetChild(0).GetComponent<Animator>().SetTrigger("HitObjects");
            jetPlane.instance.ShakeCamera(0.3f);
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
            IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
            IngameUiManager.instance.healthFillBar.fillAmount -= 0.2f;
        }
        if (Hit.name.Contains("Octopus"))
        {
            jetPlane.instance.ShakeCamera(0.2f);
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
            IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
            IngameUiManager.instance.healthFillBar.fillAmount -= 0.2f;
        }
        // These names may also have passed the Enemy branch, which applies no health loss to them,
        // so damage for them comes only from here.
        if (Hit.name == "MerManSwim" || Hit.name == "MerManIdle" || Hit.name == "Trediant")
        {
            jetPlane.instance.ShakeCamera(0.3f);
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.HIT);
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.PAIN);
            IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
            IngameUiManager.instance.healthFillBar.fillAmount -= 0.2f;
        }
    }

    private void BloodOff()
    {
        Blood.SetActive(false);
    }

    /// <summary>
    /// Each physics step inside an enemy trigger shows the blood object again and queues a separate
    /// BloodOff one second later.
    /// </summary>
    private void OnTriggerStay(Collider Hit)
    {
        if (Hit.tag == "Enemy")
        {
            Blood.SetActive(true);
            Invoke("BloodOff", 1.0f);
        }
    }

    private void helpoff()
    {
        Time.timeScale = 1;
        IngameUiManager.instance.Help.SetActive(false);
    }

    /// <summary>
    /// Exiting HelpBooster shows help and halves the time scale. Invoke runs on scaled time, so
    /// helpoff comes after 4 real seconds, and input is frozen until then.
    /// </summary>
    private void OnTriggerExit(Collider Hit)
    {
        if (Hit.name == "HelpBooster")
        {
            IngameUiManager.instance.Help.SetActive(true);
            Invoke("helpoff", 2.0f);
            Time.timeScale = 0.5f;
        }
        if (Hit.tag == "Enemy")
        {
            Invoke("BloodOff", 1.0f);
            jetPlane.instance.ShakeCamera(0.1f);
            IngameUiManager.instance.bloodEffect.GetComponent<Animator>().SetTrigger("showBloodEffect");
            IngameUiManager.instance.fishAttack("stopattack");
        }
        if (Hit.name.Contains("StonCollider"))
        {
            IngameUiManager.instance.showNotification("Use Star Fish To Kill Enemy!!");
            // Passes the trigger's own name so FallingStones can tell which stone group to drop.
            FallingStones.instance.FallingStoneCollider(Hit.name);
        }
        if (Hit.name.Contains("IronBallCollider"))
        {
            FallingStones.instance.IronBallStart();
        }
    }



}
