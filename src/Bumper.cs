/*
 * Tints the bumper's renderer once at start, then reacts to each collision with a Ball-tagged
 * object. It pushes the ball away from the bumper, plays a sound, sends a PlayMaker animation
 * event and asks the game manager for rumble. Start must run before any collision, because it
 * caches the manager and the audio source that OnCollisionEnter uses.
 */
using UnityEngine;

public class Bumper : MonoBehaviour
{
    private GameManager gm;
    public float bumpForce = 60f;

    public Color bumperColor = Color.white;

    private Rigidbody rb;
    private AudioSource source;

    public Renderer rend;

    [Header("Animation Settings")]
    public PlayMakerFSM animFSM;

    private MaterialPropertyBlock block;
    
    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        
        rb = GetComponent<Rigidbody>();
        source = GetComponent<AudioSource>();
        rend = GetComponentInChildren<Renderer>();
        
        
        block = new MaterialPropertyBlock();
        
        // Reading the renderer's current block first keeps any properties already set on it, so
        // only the reflection color changes.
        rend.GetPropertyBlock(block);
        
        block.SetColor("_ReflectionColor", bumperColor);

        rend.SetPropertyBlock(block);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Ball")
        {
            // The push runs from the bumper's pivot toward the first contact point. It is
            // normalized below so bumpForce alone sets its size, and ForceMode.Acceleration makes
            // the result independent of the ball's mass.
            Vector3 explosionDir = col.contacts[0].point - transform.position;

                
            col.gameObject.GetComponent<Rigidbody>().AddForce(explosionDir.normalized * bumpForce, ForceMode.Acceleration);

            Debug.Log("Collid: " + col.gameObject.name);
            source.Play();
            animFSM.SendEvent("_EXT01");

            gm.DoRumble(1, 0.5f);
        }
    }
}
