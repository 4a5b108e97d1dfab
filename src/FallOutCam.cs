/*
 * Each time this object is enabled, points the virtual camera at the lane manager's current ball.
 */
using Cinemachine;
using UnityEngine;

public class FallOutCam : MonoBehaviour
{
    private GameManager gm;
    public CinemachineVirtualCamera vCam;
    
    void Awake()
    {
        gm = GameManager.Instance;
    }

    private void OnEnable()
    {
        vCam.m_LookAt = gm.laneManager.currentBall.transform;
    }

    
}
