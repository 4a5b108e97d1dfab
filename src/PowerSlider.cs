/*
 * Runs the throw power meter. StartPowerSlider takes the current ball's power curve and starts a
 * coroutine that moves the slider along that curve while raising a sound's pitch with it. The
 * coroutine runs until stopSlider is set from outside or the meter reaches its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class PowerSlider : MonoBehaviour
{
    private GameManager gm;

    [HideInInspector] public Slider slider;

    public float speed = 0.1f;

    [Tooltip("The curve that determines how the slider should move. From 0 to 1")]
    public AnimationCurve movementCurve;

    public float sliderValue;

    public Vector2 pitchRange = Vector2.one;

    [Header("Audio")]
    public AudioSource source;

    [HideInInspector] public bool stopSlider;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;

        slider = GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartPowerSlider()
    {
        movementCurve = gm.ballLineup[gm.ballIndex].PowerCurve;
        StartCoroutine(PowerSlide());
    }

    IEnumerator PowerSlide()
    {
        float currentValue = 0;
        stopSlider = false;
        source.Play();
        // currentValue grows by speed per second, so with a speed of 0.1 it takes 20 seconds to
        // reach 2, at which point the turn-flow FSM receives InputRetract.
        while ((currentValue < 2) && !stopSlider)
        {
            currentValue += Time.deltaTime * speed;
            sliderValue = movementCurve.Evaluate(currentValue);
            slider.value = sliderValue;
            // NormalizeValue.DeNormalize maps the curve value into pitchRange, so the pitch rises
            // and falls with the meter.
            source.pitch = NormalizeValue.DeNormalize(sliderValue, pitchRange.x, pitchRange.y);
            yield return new WaitForEndOfFrame();
        }

        if (currentValue >= 2)
        {
            gm.turnFlowFSM.SendEvent("InputRetract");
        }

        source.Stop();
        yield return null;
    }

    public void ResetPower()
    {
        sliderValue = 0;
        slider.value = sliderValue;
    }
}
