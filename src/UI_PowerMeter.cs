/*
 * Drives the bowling throw meter: a power bar the player raises or lowers with the horizontal
 * axis, then a spin slider that sweeps along a per-ball animation curve until the player stops it
 * or it runs out. Outside callers step it through ResetSliders, SetPower or SetPowerNoReset,
 * FinishPower, StartSpinSlider and SetSpinReserve. Update redraws every bar from the shared fill
 * fields each frame and reads power input while canSetPower is set. The sweep speed depends on the
 * power already chosen, and the stop point sets the ball's moveAmount, the launcher's aim variance
 * and a grade message. During the throw the reserve bar follows the ball's remaining moveAmount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InControl;
using UnityEngine.UI;
using MyBox;
using DG.Tweening;

public class UI_PowerMeter : MonoBehaviour
{
    private GameManager gm;

    public Image powerBar;

    public Image spinBarBot;

    public Image spinBarRadial;

    public Image spinBarReserveBot;
    
    public Image spinBarReserveRadial;

    /// <summary>
    /// Share of each spin meter drawn by the straight bottom image; the rest of the range is drawn
    /// by the radial image.
    /// </summary>
    public float botPercent = .66f;

    private float fillPercentSpin = 1f;
    [Range(0, 1)]
    public float fillAmountSpin = 1f;

    private float fillPercentSpinReserve = 1f;
    [Range(0, 1)]
    public float fillAmountSpinReserve = 1f;

    [Range(0, 1)]
    public float fillPercentPower = 1f;
    public float powerSensitivity = 1f;

    public float maxFillAmount = 1f;

    [Header("Spin Set")]
    [Tooltip("The curve that determines how the slider should move. From 0 to 1")]
    public AnimationCurve movementCurve;
    public float speed = .1f;
    public float minSpeed = .1f;
    /// <summary>
    /// Sweep rate in curve-time per second, fixed when the sweep starts.
    /// </summary>
    private float curSpeed;
    private bool hitEndOnce = false;
    /// <summary>
    /// Set to 1.25 only by an Amazing stop, and put back to 1 when a sweep starts.
    /// </summary>
    public float bonusPowerMult = 1f;

    public Vector2 pitchRange = Vector2.one;
    public Vector2 pitchRangePower = Vector2.one;
    /// <summary>
    /// Curve-time of the current sweep, from 0 up to 2; SetSpinReserve also uses it to tell Perfect
    /// from Amazing.
    /// </summary>
    private float spinMeterFillAbs;

    [Header("Audio")]
    public AudioSource source;
    public AudioSource sourcePower;
    public AudioClip endReachedClip;
    public float endReachedVol = .3f;
    public float endReachedPitch = 1f;

    [HideInInspector]
    public bool stopSlider = false;

    [Header("Lock")]
    public RawImage lockPower;
    public Texture[] topTex;
    public RawImage lockSpin;
    public Texture[] botTex;

    public ParticleSystem particleSysLight;

    [Header("State")]
    public bool canSetPower = false;

    private BowlingBall currentBallScript;

    private void Start()
    {
        gm = GameManager.Instance;
    }

    private void Update()
    {
        // One fill value is split across two images. With botPercent .66 and a fill of .83, the
        // bottom image gets 1.26 and the radial gets .5; with a fill of .33 they get .5 and a
        // negative value. Unity clamps fillAmount to 0..1, so the bottom fills first and the
        // radial only starts past botPercent.
        fillPercentSpin = NormalizeValue.Normalize(fillAmountSpin, 0f, maxFillAmount);
        var bot = fillPercentSpin / botPercent;
        var rad = (fillPercentSpin - botPercent) / (1 - botPercent);
        spinBarBot.fillAmount = bot;
        spinBarRadial.fillAmount = rad;

        powerBar.fillAmount = fillPercentPower;

        fillPercentSpinReserve = NormalizeValue.Normalize(fillAmountSpinReserve, 0, maxFillAmount);
        spinBarReserveBot.fillAmount = fillPercentSpinReserve / botPercent;
        spinBarReserveRadial.fillAmount = (fillPercentSpinReserve - botPercent) / (1 - botPercent);

        if (canSetPower)
        {
            if (gm.characterActions.MoveX)
            {
                // The axis value is negated, so a negative MoveX raises power: holding it at -1
                // for half a second with sensitivity 1 adds .5.
                fillPercentPower += Time.deltaTime * powerSensitivity * (-gm.characterActions.MoveX.Value);
                
                fillPercentPower = Mathf.Clamp01(fillPercentPower);

                if (!sourcePower.isPlaying)
                {
                    sourcePower.Play();
                }

                // The looping power sound's pitch follows the bar, from pitchRangePower.x when
                // empty to pitchRangePower.y when full.
                sourcePower.pitch = NormalizeValue.DeNormalize(fillPercentPower, pitchRangePower.x, pitchRangePower.y);
            }
            else
            {
                sourcePower.Stop();
            }


            // Cancel while setting power sends the same FSM event that a spin sweep sends when it
            // runs out.
            if (gm.characterActions.Cancel.WasPressed)
            {
                gm.turnFlowFSM.SendEvent("InputRetract");
            }
        }
        else
        {
            sourcePower.Stop();
        }

        // SetSpinReserve raises stopSlider, and Update keeps the spin lock texture at index 1
        // until ResetSliders or a new sweep clears the flag.
        if (stopSlider)
        {
            lockSpin.texture = botTex[1];
        }

        UpdateSpinReserve();
    }

    public void ResetSliders()
    {
        canSetPower = false;
        fillPercentPower = 0f;
        fillAmountSpin = 0f;
        fillAmountSpinReserve = 0f;
        // Both texture arrays are indexed 0 on reset, 2 while that meter is live and 1 once it is
        // set, so each needs at least three entries.
        lockPower.texture = topTex[0];
        lockSpin.texture = botTex[0];
        stopSlider = false;
    }

    public void SetPower()
    {
        canSetPower = true;
        // SetPower starts the bar at the middle; SetPowerNoReset below keeps whatever power is
        // already there.
        fillPercentPower = 0.5f;
        lockPower.texture = topTex[2];
        lockSpin.texture = botTex[0];

        particleSysLight.startColor = Color.yellow;
        particleSysLight.Play();
    }

    public void SetPowerNoReset()
    {
        canSetPower = true;
        lockPower.texture = topTex[2];
        lockSpin.texture = botTex[0];

        particleSysLight.startColor = Color.yellow;
        particleSysLight.Play();
    }

    public void FinishPower()
    {
        canSetPower = false;
        lockPower.texture = topTex[1];

        particleSysLight.startColor = Color.green;
        particleSysLight.Play();
    }

    public void StartSpinSlider()
    {
        lockSpin.texture = botTex[2];

        // The curve comes from the ball at gm.ballIndex in the lineup, so each ball can shape its
        // own sweep.
        movementCurve = gm.ballLineup[gm.ballIndex].PowerCurve;
        // Higher power gives a faster sweep. With speed .1, power .5 and minSpeed .1 the rate is
        // .15 per second, so an unstopped sweep takes about 13 seconds to reach 2.
        curSpeed = speed * fillPercentPower + minSpeed;
        StartCoroutine(SpinSlide());
    }

    IEnumerator SpinSlide()
    {
        spinMeterFillAbs = 0;
        bonusPowerMult = 1f;
        stopSlider = false;

        bool endReachSFXPlayed = false;

        source.Play();      
        // Checked once per frame, so a stop raised by SetSpinReserve ends the loop on the
        // following frame.
        while (spinMeterFillAbs < 2f && !stopSlider)
        {
            spinMeterFillAbs += Time.deltaTime * curSpeed;
            fillAmountSpin = movementCurve.Evaluate(spinMeterFillAbs);

            source.pitch = NormalizeValue.DeNormalize(fillPercentSpin, pitchRange.x, pitchRange.y);

            // The end-reached clip plays once per sweep, as soon as curve-time passes .95.
            if (spinMeterFillAbs > 0.95f && !endReachSFXPlayed)
            {
                endReachSFXPlayed = true;
                gm.audioManager.PlayLocal(endReachedClip, endReachedVol, endReachedPitch);
            }

            yield return null;            
        }

        // Only a sweep that ran out sends the retract event; one stopped by the player does not.
        if (spinMeterFillAbs >= 2f)
        {
            gm.turnFlowFSM.SendEvent("InputRetract");
        }

        source.Stop();

        yield return null;
    }
    
    private void UpdateSpinReserve()
    {
        // Tracks only during a throw with a live ball; at other times the reserve keeps the last
        // value it was given.
        if (gm.currentState == GameState.BallThrown && gm.laneManager.currentBall != null)
        {
            // The BowlingBall is fetched once and reused here and by SetSpinReserve.
            if (currentBallScript == null)
            {
                currentBallScript = gm.laneManager.currentBall.GetComponent<BowlingBall>();
            }
            fillAmountSpinReserve = NormalizeValue.Normalize(currentBallScript.moveAmount, 0f, currentBallScript.moveAmountMax);
        }
    }

    /// <summary>
    /// Stops the sweep and grades the curve value fillAmountSpin, tightest band first. A value in
    /// .342 to .414 gives full moveAmount and no aim variance: Perfect when curve-time is under 1,
    /// otherwise Amazing with a 1.25 power bonus. The rest of .28 to .5 is Nice at 75 percent, .115
    /// to .875 is OK at 25 percent, and anything else is a Miss at 15 percent with full variance. A
    /// stop at .3 is Nice. Each call counts one ball thrown.
    /// </summary>
    public void SetSpinReserve()
    {
        stopSlider = true;
        gm.unlockManager.SaveStat("s_BallsThrown", 1);

        // Needs a ball on the lane when no ball script has been cached yet.
        if (currentBallScript == null)
        {
            currentBallScript = gm.laneManager.currentBall.GetComponent<BowlingBall>();
        }

        if (fillAmountSpin > .28f && fillAmountSpin < .5f)
        {
            if (fillAmountSpin > .342f && fillAmountSpin < .414f)
            {
                currentBallScript.moveAmount = currentBallScript.moveAmountMax;
                fillAmountSpin = 0f;
                gm.ballLauncher.aimVarianceMult = 0f;

                // A stop in the top band on the curve's first pass is Perfect; a later one in the
                // same band is Amazing.
                if (spinMeterFillAbs < 1)
                {
                    gm.laneMessageManager.DisplayTextMessage("Perfect");
                    gm.unlockManager.SaveStat("s_ThrowPerfect", 1);
                }
                else
                {
                    gm.laneMessageManager.DisplayTextMessage("Amazing!");
                    gm.unlockManager.SaveStat("s_ThrowAmazing", 1);

                    bonusPowerMult = 1.25f;
                }
                // Returns early because fillAmountSpin was already cleared above.
                return;
            }
            currentBallScript.moveAmount = currentBallScript.moveAmountMax * .75f;
            gm.laneMessageManager.DisplayTextMessage("Nice");
            gm.unlockManager.SaveStat("s_ThrowNice", 1);
            gm.ballLauncher.aimVarianceMult = .25f;
        }
        else if (fillAmountSpin > .115f && fillAmountSpin < .875f)
        {        
            currentBallScript.moveAmount = currentBallScript.moveAmountMax * .25f;
            gm.laneMessageManager.DisplayTextMessage("OK");
            gm.unlockManager.SaveStat("s_ThrowOk", 1);
            gm.ballLauncher.aimVarianceMult = .5f;
        }
        else
        {
            currentBallScript.moveAmount = currentBallScript.moveAmountMax * .15f;
            gm.laneMessageManager.DisplayTextMessage("Miss");
            gm.unlockManager.SaveStat("s_ThrowMiss", 1);
            gm.ballLauncher.aimVarianceMult = 1f;
        }
        // The lower grades clear the spin fill here, so the bar empties on the next Update.
        fillAmountSpin = 0f;
    }
}
