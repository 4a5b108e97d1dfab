/*
 * Points the virtual camera on this object at the lane manager's current ball when
 * SwitchTargetToBall is called. That call must come after Start has cached the camera.
 */
using UnityEngine;
using Cinemachine;

public class Cinemachine_ChangeLookTarget : MonoBehaviour
{
    private GameManager gm;
    private CinemachineVirtualCamera cam;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        cam = gameObject.GetComponent<CinemachineVirtualCamera>();
    }

    public void SwitchTargetToBall()
    {
        cam.m_LookAt = gm.laneManager.currentBall.transform;
    }
    
    
}
