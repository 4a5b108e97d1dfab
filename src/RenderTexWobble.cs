/*
 * Gives a RectTransform a squash-and-stretch wobble. Turning startWobble on starts two one-second
 * DOTween virtual tweens that settle amplitude from 2 to 0.15 and frequency from 0.1 to 0.025.
 * Each frame a phase advances by the frequency, and the curve is sampled at slightly different
 * rates for x and y scale. Turning the flag off kills the tweens, zeroes both values and restores
 * unit scale.
 */
using UnityEngine;
using DG.Tweening;

public class RenderTexWobble : MonoBehaviour {

    public AnimationCurve curve;

    private RectTransform r;

    public bool startWobble;
    public bool prevWobble;

    public float ampMaxPercent = 0.1f;
    public float amplitude;
    public float frequency;

    Tween ampTween;
    Tween freqTween;

    float time;

    // Start is called before the first frame update
    void Start() {
        r = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update() {

        time += (20 * frequency * Time.deltaTime);

        // prevWobble keeps last frame's flag, so the tweens start or stop only when the flag
        // changes, not every frame.
        if (startWobble != prevWobble) {

            prevWobble = startWobble;

            if (startWobble) {
                ampTween = DOVirtual.Float(2f, .15f, 1f, v => {
                    amplitude = v;
                }).SetEase(Ease.InSine);

                freqTween = DOVirtual.Float(.1f, .025f, 1f, v => {
                    frequency = v;
                }).SetEase(Ease.OutSine);
            }
            else {
                ampTween.Kill();
                freqTween.Kill();
                amplitude = 0;
                frequency = 0;
            }
        }

        if (startWobble) {

            // Sampling x at 1.15 times the phase lets x and y drift out of step, so the shape
            // squashes rather than just grows.
            float x = curve.Evaluate(time * 1.15f) * amplitude * ampMaxPercent;
            float y = curve.Evaluate(time) * amplitude * ampMaxPercent;

            r.localScale = new Vector3(1 + 1f * x, 1 + 1f * y, 1);
        }
        else {
            r.localScale = Vector3.one;
            time = 0;
        }
    }
}
