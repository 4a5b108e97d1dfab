/*
 * Gives its root object to the game manager at start. When a Ball-tagged collider enters, it sends
 * FallOut to the PlayMaker FSM on the manager's object and plays a fall sound that is not
 * positioned in the scene.
 */
using UnityEngine;


public class FallOutTrigger : MonoBehaviour
{
    private GameManager gm;
    private PlayMakerFSM turnflowFSM;
    public AudioClip fallClip;
    public float volume = 0.5f;
    public float pitch = 1f;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        turnflowFSM = gm.GetComponent<PlayMakerFSM>();
        gm.fallOutTrigger = transform.root.gameObject;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            turnflowFSM.SendEvent("FallOut");
            gm.audioManager.PlayLocal(fallClip, volume,pitch);
        }
    }
}
