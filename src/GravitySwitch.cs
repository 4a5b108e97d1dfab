/*
 * Trigger volume that tints its renderer and redirects a ball's gravity. Start writes color into
 * the chosen renderer's _MainColor. When a collider tagged Ball enters, it plays the clip at this
 * position, passes dirOverride to the ball's SetGravity and starts a rumble curve.
 */
using UnityEngine;
using DG.Tweening;

public class GravitySwitch : MonoBehaviour
{
    GameManager gm;
    public Transform dirOverride;

    [Header("Audio")]
    public AudioClip clip;
    public Ease easeType = Ease.Linear;
    public float volume = 0.5f;
    public float pitch = 1.0f;

    [Header("Color")]
    public Color color = Color.white;
    public Renderer overrideRenderer;

    MaterialPropertyBlock block;
    Renderer rend;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;

        // An assigned overrideRenderer wins; otherwise the first Renderer on this object or its
        // children is tinted.
        if (!overrideRenderer)
        {
            rend = GetComponentInChildren<Renderer>();
        }
        else
        {
            rend = overrideRenderer;
        }

        // A property block sets the color on this renderer alone without creating a material
        // instance.
        block = new MaterialPropertyBlock();
        rend.GetPropertyBlock(block);
        block.SetColor("_MainColor", color);
        rend.SetPropertyBlock(block);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Ball")
        {
            if (!dirOverride)
            {
                // Falls back to this switch's own transform and keeps it for later entries.
                dirOverride = transform;
            }

            gm.audioManager.PlayPositioned(clip, transform.position, volume, pitch);
            // The BowlingBall is looked up on the entering collider's parent chain.
            other.GetComponentInParent<BowlingBall>().SetGravity(dirOverride);
            gm.DoRumbleCurve(0.5f, 1.5f, easeType);
        }
    }
}
