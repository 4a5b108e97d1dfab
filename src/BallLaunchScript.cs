/*
 * Drives the ball-aiming rig from GameManager's state and input. While Aiming, directional input
 * moves it within limits, shoulder input turns its yaw, and a button cycles the virtual cameras,
 * with looping move and rotate sounds. In ResetReady it returns to the pose captured in Start.
 * LaunchBall spawns a ball, registers it with the lane manager and applies the ball data. A
 * coroutine then pushes the ball along this object's forward direction. While BallThrown,
 * horizontal input is passed to the spawned ball as spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class BallLaunchScript : MonoBehaviour {
    /// <summary>
    /// Start replaces this with GameManager.Instance, so the serialized value matters only before
    /// Start runs.
    /// </summary>
    [SerializeField] GameManager gm;
    [Header("Movement Controls")]
    public float deadZoneX = 0.1f;
    public float deadZoneY = 0.1f;
    public float moveSpeed = 1;
    public float rotSpeed = 1;
    /// <summary>
    /// Local pose captured in Start and restored by ResetAim.
    /// </summary>
    Vector3 startPos;
    public GameObject ball;
    public Transform launchPos;
    public LayerMask groundLayerMask;
    public Transform grounder;
    [SerializeField]
    private Vector3 groundPoint = Vector3.zero;
    [SerializeField]
    private float yOffset;

    Vector3 startPosGround;
    public Vector3 throwForce;
    public float minForce = 5;
    /// <summary>
    /// Largest random yaw deviation either side of forward, in degrees. LaunchBall overwrites it
    /// from the ball data, and aimVarianceMult scales it.
    /// </summary>
    public float aimVariance = 25;
    public float aimVarianceMult;
    public BowlingBallScriptableObject ballData;
    /// <summary>
    /// Each limit holds the minimum in x and the maximum in y, used as clamp bounds on local
    /// position.
    /// </summary>
    public Vector2 moveLimitX;
    public Vector2 moveLimitY;
    BowlingBall currentBallScript;

    [Header("Audio")]
    public AudioSource moveSource;
    public AudioSource rotateSource;
    [Header("Preview Ball")]
    public GameObject previewBall;
    [Header("Cameras")]
    [SerializeField]
    GameObject[] VCams;
    [SerializeField]
    int camIndex = 0;
    [SerializeField]
    AudioClip camClip;
    [SerializeField]
    float camVol;
    [SerializeField]
    float camPitch;

    void Start() {
        gm = GameManager.Instance;
        startPos = transform.localPosition;
        startPosGround = grounder.localPosition;
        yOffset = startPos.y;
    }

    void Update() {
        // Checked before the paused early return below, so the same button can also unpause.
        if (gm.characterActions.Pause.WasPressed) {
            gm.TogglePause();
        }
        // During Transition no input is read, and SpinBall and the preview toggle are skipped as
        // well.
        if (gm.paused || gm.currentState == GameState.Transition) { return; }
   
        if (gm.currentState == GameState.Aiming) {
            AimBall();
            RotateBall();
            SwitchCams();
            if (gm.characterActions.BallNext.WasPressed) {
                gm.BallNextSFX();
            }
            if (gm.characterActions.BallPrevious.WasPressed) {
                gm.BallPrevious();
            }
            if (gm.characterActions.Launch.WasPressed) {
            }
        } else if (gm.currentState == GameState.ResetReady) {
            ResetAim();
        }
        // AimBall and RotateBall stop running here, so they can no longer stop their own loops;
        // they are silenced explicitly.
        if(gm.currentState == GameState.BallPower) {
            rotateSource.Stop();
            moveSource.Stop();
        }

        SpinBall();
        if(gm.currentState == GameState.Aiming || gm.currentState == GameState.BallPower) {
            previewBall.SetActive(true);
        } else {
            previewBall.SetActive(false);
        }

        
    }
    public void LaunchBall() {
        ballData = gm.GetBall();
        GameObject currentBall = Instantiate(ball, launchPos.position, Quaternion.identity);
        Rigidbody rb = currentBall.GetComponent<Rigidbody>();
        gm.laneManager.currentBall = currentBall;
        currentBallScript = currentBall.GetComponent<BowlingBall>();
        gm.laneManager.currentBallScript = currentBallScript;
        currentBallScript.SetBallData(ballData);
        throwForce = ballData.ThrowPower;
        aimVariance = ballData.AimVariance;

        // The force scales with the power meter and has a floor but no ceiling. Example: magnitude
        // 20 with fill 0.1 gives 2, which is clamped up to minForce 5.
        float currentForce = Mathf.Clamp(throwForce.magnitude * gm.powerMeter.fillPercentPower,minForce, Mathf.Infinity);
        StartCoroutine(DelayThrow(rb, currentForce));
    }

    IEnumerator DelayThrow(Rigidbody rb, float currentForce) {
        // Delays the push until the end of the frame in which the ball was spawned.
        yield return new WaitForEndOfFrame();
        // Example: aimVariance 25 and aimVarianceMult 0.5 give a random yaw between -12.5 and 12.5
        // degrees around this object's forward.
        Vector3 launchTargetDir = Quaternion.Euler(0,Random.Range(-aimVariance,aimVariance) * aimVarianceMult,0) * transform.forward;
        // VelocityChange ignores mass, so the resulting speed is currentForce times the bonus
        // multiplier whatever the ball weighs.
        rb.AddForce(currentForce * gm.powerMeter.bonusPowerMult * launchTargetDir, ForceMode.VelocityChange);
        moveSource.Stop();
        rotateSource.Stop();
        gm.audioManager.PlayPositioned(ballData.SFXLaunch, rb.position, ballData.LaunchVol, ballData.LaunchPitch);
        // Rumble strength follows the power fill, with 0.25 as the second argument.
        gm.DoRumble(gm.powerMeter.fillPercentPower * 1f, 0.25f);
        yield return null;
    }


    void AimBall() {
        float mx = 0;
        // An axis counts only when pressed and past its dead zone. Left and right both pressed
        // cancel to zero.
        if (gm.characterActions.XLeft.IsPressed && gm.characterActions.XLeft > deadZoneX) {
            mx += Time.deltaTime * -moveSpeed;
        }
        if (gm.characterActions.XRight.IsPressed && gm.characterActions.XRight > deadZoneX) {
            mx += Time.deltaTime * moveSpeed;
        }
        float my = 0;
        if (gm.characterActions.YDown.IsPressed && gm.characterActions.YDown > deadZoneY) {
            my += Time.deltaTime * -moveSpeed;
        }
        if (gm.characterActions.YUp.IsPressed && gm.characterActions.YUp > deadZoneY) {
            my += Time.deltaTime * moveSpeed;
        }



        RaycastHit hit;
        // Snaps the grounder's height to the ground hit straight below, keeping its x and z.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity, groundLayerMask)) {
            grounder.position = new Vector3(grounder.position.x, hit.point.y, grounder.position.z);
        }

        // Example: x at 0.9 plus a step of 0.2 with limits (-1, 1) clamps to 1.
        float mXShift = Mathf.Clamp(transform.localPosition.x + mx, moveLimitX.x, moveLimitX.y);
        float mYShift = Mathf.Clamp(transform.localPosition.y + my, moveLimitY.x, moveLimitY.y);
        transform.localPosition = new Vector3(mXShift, mYShift, transform.localPosition.z);
        // The move sound follows input, not actual motion, so it still plays while a clamp holds
        // the position.
        if(mx != 0 || my != 0) {
            if (!moveSource.isPlaying) {
                moveSource.Play();
            }
        } else {
            moveSource.Stop();
        }
        yOffset = transform.localPosition.y;
    }

    void RotateBall() {
        float mrot = 0;
        if (gm.characterActions.RotateLeft.IsPressed) {
            mrot += Time.deltaTime * -rotSpeed;
        }

        if (gm.characterActions.RotateRight.IsPressed) {
            mrot += Time.deltaTime * rotSpeed;
        }
        
        // Yaw is not limited, so the rig can turn any amount.
        float ry = transform.localEulerAngles.y + mrot;

        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, ry, transform.localEulerAngles.z);
        if (mrot != 0) {
            if (!rotateSource.isPlaying) {
                rotateSource.Play();
            }
        } else {
            rotateSource.Stop();
        }
    }

    void SpinBall() {
        // Unity's object truth test skips this when no ball has been spawned or the ball was
        // destroyed. Outside BallThrown, spin is forced to zero.
        if (gm.currentState == GameState.BallThrown && currentBallScript) {
            currentBallScript.spinInput = gm.characterActions.MoveX;
        } else if(currentBallScript) {
            currentBallScript.spinInput = 0;
        }

    }
    /// <summary>
    /// Runs every frame while the state is ResetReady.
    /// </summary>
    void ResetAim() {
        transform.localEulerAngles = Vector3.zero;
        grounder.localPosition = startPosGround;
        transform.localPosition = startPos;
    }
    public void SwitchCams() {
        if (gm.characterActions.SwitchCamera.WasPressed) {
            // With three cameras the index goes 0, 1, 2, then back to 0.
            camIndex++;
            if (camIndex == VCams.Length) {
                camIndex = 0;
            }
            for (int i = 0; i < VCams.Length; i++) {
                if (i == camIndex) {
                    VCams[i].SetActive(true);
                } else {
                    VCams[i].SetActive(false);
                }
            }
            // Pitch rises by 0.1 per index, so camera 2 plays at camPitch + 0.2.
            float camPitchMod = camIndex * 0.1f;
            gm.audioManager.PlayLocal(camClip, camVol, camPitch + camPitchMod);

        }
    }
}
