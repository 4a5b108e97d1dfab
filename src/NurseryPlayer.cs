/*
 * Moves the player's cursor in the nursery scene in one of two modes chosen by nurseryMode. In
 * CameraMove it cycles fixed virtual cameras and walks the object over ground found by a downward
 * raycast, moving relative to the main camera's facing. In BallInspect it raises the inspect
 * camera above those cameras, steps through nurseryManager.balls with left and right, orbits the
 * selected ball with the rotate actions and keeps the object at that ball. Start must run first to
 * cache the GameManager, camera transforms and orbital transposer that Update uses.
 */
using Cinemachine;
using UnityEngine;

public class NurseryPlayer : MonoBehaviour
{
    public NurseryMode nurseryMode;
    public NurseryManager nurseryManager;
    public LayerMask mask;
    public Transform reticleT;

    public CinemachineVirtualCamera[] vCams;
    [Header("Inspect Cam")]
    public CinemachineVirtualCamera vInspectCam;

    CinemachineOrbitalTransposer vOrbitComponent;

    public float moveSpeed = 10, rotSpeed = 10, ZoomSpeed = 5;
    public float rayHeight = 3;
    public float rayDist = 5;
    public Vector3 targetBallOffset;

    Transform FreeCam;
    int camIndex = 0, ballIndex = 0;
    Transform targetBall;
    Transform camT;

    GameManager gm;

    [Header("Audio")]
    public AudioClip clipCameraZoom;
    public float volZoom = 1, pitchZoom = 1;

    void Start()
    {
        gm = GameManager.Instance;
        camT = gm.cameraBrain.transform;
        // Sends the "Nursery" event to the turn flow state machine when this object starts.
        gm.turnFlowFSM.SendEvent("Nursery");
        FreeCam = Camera.main.transform;
        vOrbitComponent = vInspectCam.GetCinemachineComponent<CinemachineOrbitalTransposer>();
    }

    void Update()
    {
        switch (nurseryMode)
        {
            case NurseryMode.CameraMove:
                //turn off other cameras
                vInspectCam.Priority = 0;
                //set camera loop
                if (gm.characterActions.SwitchCamera.WasPressed)
                {
                    // camIndex cycles through vCams; for example, with 3 cameras index 2 goes back
                    // to 0. All cameras are zeroed before the chosen one gets priority 1001, so
                    // exactly one fixed camera wins.
                    camIndex++;
                    if (camIndex >= vCams.Length)
                    {
                        camIndex = 0;
                    }

                    foreach (var item in vCams)
                    {
                        item.Priority = 0;
                    }
                    vCams[camIndex].Priority = 1001;
                    gm.audioManager.PlayLocal(clipCameraZoom, volZoom, pitchZoom);
                }

                //Camera Movement
                var height = new Vector3(0f, rayHeight, 0f);
                Vector3 ppos = transform.position;
                float x = gm.characterActions.MoveX;
                float z = gm.characterActions.MoveY;
                Vector3 CamForward = FreeCam.transform.forward;
                Vector3 CamRight = FreeCam.transform.right;

                // Flattening and renormalizing the camera axes keeps movement on the horizontal
                // plane even when the camera pitches down.
                CamForward.y = 0;
                CamRight.y = 0;
                CamForward = CamForward.normalized;
                CamRight = CamRight.normalized;

                // ClampMagnitude to 1 keeps diagonal input from moving faster than straight input;
                // the step is moveSpeed units per second scaled by frame time.
                Vector3 finalMove = (Vector3.ClampMagnitude((CamRight * x) + (CamForward * z), 1) * moveSpeed) * Time.deltaTime;

                //Raycast to ground
                if (Physics.Raycast(ppos + finalMove + height, -Vector3.up, out RaycastHit hit, rayDist, mask))
                {
                    // The ray starts rayHeight above the proposed position and reaches down
                    // rayDist; when it hits nothing on mask, the move is skipped and the object
                    // stays put. On a hit, the reticle tilts to the surface normal and the height
                    // snaps to the hit point.
                    reticleT.up = hit.normal;
                    transform.Translate(finalMove);
                    transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);

                }
                break;
            case NurseryMode.BallInspect:
                // Priority 1002 is above the 1001 given to the chosen fixed camera, so the inspect
                // view wins while in this mode.
                vInspectCam.Priority = 1002; //this layer lower to allow menu & otherCams
                                             //switch left/right
                if (gm.characterActions.MoveX.WasPressed)
                {
                    // MoveX.WasPressed fires once per press and the axis sign picks the direction;
                    // the index wraps at both ends of balls.
                    if (gm.characterActions.MoveX > 0)
                    {
                        ballIndex++;
                        if (ballIndex >= nurseryManager.balls.Length)
                        {
                            ballIndex = 0;
                        }
                    }
                    else
                    {
                        ballIndex--;
                        if (ballIndex < 0)
                        {
                            ballIndex = nurseryManager.balls.Length - 1;
                        }
                    }
                }
                //left/right orbit
                if (gm.characterActions.RotateLeft || gm.characterActions.RotateRight)
                {
                    // Orbit input is rebuilt each frame while a rotate action is held: +1 for
                    // left, -1 for right, 0 when both are held.
                    vOrbitComponent.m_XAxis.m_InputAxisValue = 0;
                    if (gm.characterActions.RotateLeft.IsPressed)
                    {
                        vOrbitComponent.m_XAxis.m_InputAxisValue += 1;
                    }
                    if (gm.characterActions.RotateRight.IsPressed)
                    {
                        vOrbitComponent.m_XAxis.m_InputAxisValue -= 1;
                    }   
                }
                // Clearing the input on release stops the orbit once a rotate action is let go.
                if (gm.characterActions.RotateLeft.WasReleased || gm.characterActions.RotateRight.WasReleased)
                {
                    vOrbitComponent.m_XAxis.m_InputAxisValue = 0;
                }
                // GetNextBall must run before the position line so that targetBall is set on the
                // first inspect frame.
                GetNextBall();

                transform.position = targetBall.position + targetBallOffset;
                break;
        }
    }

    void GetNextBall()
    {
        // Retargets the inspect camera only when the selection changes.
        if (targetBall != nurseryManager.balls[ballIndex].transform)
        {
            targetBall = nurseryManager.balls[ballIndex].transform;
            vInspectCam.m_LookAt = targetBall;
            vInspectCam.m_Follow = targetBall;
        }
    }

}

/// <summary>
/// CameraMove is the enum's first value, so it is the default value of the type.
/// </summary>
public enum NurseryMode {
    CameraMove,
    BallInspect
}
