/*
 * Colors a set of renderers through their _MainColor property block. It either applies a fixed
 * color once or, every frame, samples the gradient along curve as time advances.
 */
using UnityEngine;

public class LightGradientAnimation : MonoBehaviour
{
    public Renderer[] rend;
    public Gradient gradient;
    public AnimationCurve curve;
    public float animSpeed = 1;
    float t;
    MaterialPropertyBlock block;

    [Header("Solid Color")]
    public bool useColor;
    public Color color;

    // Start is called before the first frame update
    void Start()
    {
        block = new MaterialPropertyBlock();

        // With useColor, the color is set once here and Update does nothing.
        if (useColor)
        {
            foreach (Renderer r in rend)
            {
                r.GetPropertyBlock(block);
                block.SetColor("_MainColor", color);
                r.SetPropertyBlock(block);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!useColor)
        {
            // Unscaled time keeps the animation running when timeScale is 0; e.g. animSpeed 0.5
            // reaches t = 2 after four seconds. Curve's wrap settings decide what a t past its
            // last key gives.
            t += Time.unscaledDeltaTime * animSpeed;
            Color col = gradient.Evaluate(curve.Evaluate(t));
            foreach (Renderer r in rend)
            {
                r.GetPropertyBlock(block);
                block.SetColor("_MainColor", col);
                r.SetPropertyBlock(block);
            }



        }
    }
}
