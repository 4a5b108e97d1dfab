using UnityEngine;

public class SetPinGravity : MonoBehaviour {

    public Vector3 gravity = new Vector3(0, 9.81f, 0);

    GameManager gm;

    // Start is called before the first frame update
    void Awake() {

        gm = GameManager.Instance;

        // Set in Awake so the lane manager has the value before anything uses it in Start.
        gm.laneManager.lanePinGravity = gravity;
    }
}
