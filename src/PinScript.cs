/*
 * Controls one pin. It plays hit sounds scaled by impact speed and swaps its extra gravity force
 * when the ball strikes it. It can return to its recorded start pose or be cleared with a shrink
 * and particles, and it textures itself from the current world. PinSet sets startPos when spawning
 * the pin, while Start records the rotation.
 */
using UnityEngine;

using DG.Tweening;

public class PinScript : MonoBehaviour
{
    private GameManager gm;

    private AudioSource source;

    public Vector2 volRange;
    public float minVelocity;
    public AudioClip[] clips;

    public Vector3 startPos;
    public Quaternion startRot;

    public bool resetGravityOnHit = true;

    private Rigidbody rb;

    public Collider col;

    public ParticleSystem part;

    public Renderer pinRend;

    public ConstantForce _constantForce;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        source = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody>();

        startRot = transform.rotation;

        SetPinTex();
    }

    public void PlayPinSFX(float hitVelocity)
    {
        // Hit speed is scaled against a 0 to 30 range and then clamped into volRange, so volRange
        // bounds the loudness of any impact.
        float hitStrength = NormalizeValue.Normalize(hitVelocity, 0, 30);
        source.volume = Mathf.Clamp(hitStrength, volRange.x, volRange.y);
        source.clip = clips[Random.Range(0, clips.Length)];
        source.Play();
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.relativeVelocity.magnitude > minVelocity)
        {
            PlayPinSFX(col.relativeVelocity.magnitude);
        }

        if (col.transform.CompareTag("Ball") && resetGravityOnHit)
        {
            // The force is the negated gravity vector times mass, which gives a weight. A ball hit
            // switches the pin from the spawn-time lanePinGravity to lanePinGravityDefault.
            _constantForce.force = -gm.laneManager.lanePinGravityDefault * rb.mass;
        }
    }

    public void ResetPosition()
    {
        transform.position = startPos;
        transform.rotation = startRot;

        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
    }

    public void ClearPin()
    {
        col.enabled = false;

        transform.DOScale(Vector3.zero, 2);
        _constantForce.force = Vector3.zero;

        part.Play();

        DOVirtual.DelayedCall(2, () =>
        {
            this.gameObject.SetActive(false);
        }, true);
    }

    void SetPinTex()
    {
        // A property block sets _MainTex on this renderer alone without creating a new material
        // instance.
        MaterialPropertyBlock properties = new MaterialPropertyBlock();

        pinRend.GetPropertyBlock(properties);

        properties.SetTexture("_MainTex", gm.currentWorld.PinTexture);

        pinRend.SetPropertyBlock(properties);
    }

}
