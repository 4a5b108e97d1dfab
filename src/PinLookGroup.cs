using UnityEngine;
using Cinemachine;

public class PinLookGroup : MonoBehaviour
{
    private CinemachineTargetGroup group;
    private GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        group = GetComponent<CinemachineTargetGroup>();

        // Adds the pin look target with weight 0.25 and radius 5.
        group.AddMember(gm.laneManager.pinLook, 0.25f, 5);
    }


}
