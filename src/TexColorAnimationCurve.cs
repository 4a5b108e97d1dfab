/*
 * Drives a renderer's shader colours over time: elapsed time scaled by speedMult goes through
 * curve, and the curve's output picks a colour from gradient. That colour is written each frame
 * into a MaterialPropertyBlock for each colour property that is switched on.
 */
using UnityEngine;

public class TexColorAnimationCurve : MonoBehaviour
{
    public float speedMult = 1.0f;
    public float timeOffset;
    public AnimationCurve curve;
    public Gradient gradient;
    public Gradient gradient2;
    public WrapMode loopMode;
    float startTime;
    public bool MainColor = true;
    public bool EmissionColor;
    public bool ReflectionColor;
    public bool altGradientEmission;
    public Renderer rend;
    MaterialPropertyBlock block;

    void Start()
    {
        // Both wrap modes follow loopMode, so the curve keeps giving values outside its keyed
        // range. This includes the negative times seen while a positive timeOffset has not yet
        // elapsed.
        curve.postWrapMode = loopMode;
        curve.preWrapMode = loopMode;
        startTime = Time.time + timeOffset;
        block = new MaterialPropertyBlock();

        if (rend == null)
        {
            rend = GetComponent<Renderer>();
        }
    }

    void Update()
    {
        float timeVar = (Time.time - startTime) * speedMult;

        Color currentColor = gradient.Evaluate(curve.Evaluate(timeVar));

        if (MainColor)
        {
            block.SetColor("_MainColor", currentColor);
        }

        if (EmissionColor)
        {
            block.SetColor("_EmissionColor", currentColor);
        }

        if (ReflectionColor)
        {
            block.SetColor("_ReflectionColor", currentColor);
        }

        // gradient2 replaces only the emission colour, and only when EmissionColor is also on.
        if (altGradientEmission)
        {
            currentColor = gradient2.Evaluate(curve.Evaluate(timeVar));
            if (EmissionColor)
            {
                block.SetColor("_EmissionColor", currentColor);
            }

        }

        rend.SetPropertyBlock(block);
    }
}
