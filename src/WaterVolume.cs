/*
 * A trigger volume that puts a bowling ball into a floating state. On entry it sets the water
 * level, float height, flow current and optional anti-gravity on the ball, and plays sound,
 * splash, rumble and repeating water-ring effects. While the ball stays inside, an optional spline
 * can steer the current, and on exit floating, anti-gravity and gravity are reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Dreamteck.Splines;

public class WaterVolume : MonoBehaviour
{
  [SerializeField] public bool antigrav;
  public float bouyancy = 1;
  public float surfaceOffset = 0;
  public float flowStrength = 0;
  public Vector3 flowOverride;
  public float waterflowDampEaseInTime;
  public float waterflowDamp = 0.5f;
  public float textureScrollMult = 1;
  public Renderer rend1;

  MaterialPropertyBlock block1;
  MaterialPropertyBlock block2;
  
  GameManager gm;

  [Header("Audio")]
  public AudioClip clip;
  public float volume;
  public float pitch;

  [Header("Particles")]
  public ParticleSystem waterRings;
  public ParticleSystem splash;

  [Header("Spline")]
  public SplineComputer overrideSpline;


  void Start()
  {
    gm = GameManager.Instance;

    block1 = new MaterialPropertyBlock();

    if (rend1)
    {
      rend1.GetPropertyBlock(block1);

      // Scroll speed is set once, from the Start values; for example, flowStrength 2 with
      // textureScrollMult 1 gives 0.05 on V.
      block1.SetVector("_UVAnimationParameters", new Vector4(0, 0.025f * flowStrength * textureScrollMult, 0, 0));

      rend1.SetPropertyBlock(block1);
    }
  }

  private void OnTriggerEnter(Collider other) {
        
        if (other.CompareTag("Ball"))
        {

            var ballScript = other.GetComponentInParent<BowlingBall>();
            // For example, a volume at y 2 with surfaceOffset 0.5 and bouyancy 1 gives waterLevel
            // 2.5 and floatHeight 3.5.
            ballScript.waterLevel = transform.position.y + surfaceOffset;
            ballScript.floatHeight = ballScript.waterLevel + bouyancy;

            // Eases the ball's damping from its current value to this volume's value over
            // waterflowDampEaseInTime; exiting does not ease it back.
            DOTween.To(()=> ballScript.waterflowDamp, x=> ballScript.waterflowDamp = x, waterflowDamp, waterflowDampEaseInTime).SetEase(Ease.InSine);

            if (antigrav) {
                ballScript.antiGrav = true;
                ballScript.ToggleGravity(false);
            }

            ballScript.floating = true;

            //flowOverride = watervolume dir || if set -> use set direction
            if (flowOverride == Vector3.zero)
            {
                // A zero flowOverride means the current follows the volume's forward axis;
                // otherwise the override is normalized, so only flowStrength sets the speed.
                ballScript.flowCurrent = transform.forward * flowStrength;
            } else
            {
                ballScript.flowCurrent = flowOverride.normalized * flowStrength;
            }

            //PLAY FX

            //SOUND
            gm.audioManager.PlayPositioned(clip, other.transform.position, volume, pitch);

            //PARTICLE
            ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
            Transform ball = other.transform;
            // The splash is placed at the ball's horizontal position but at the volume's own
            // height.
            emitParams.position = new Vector3(ball.position.x, transform.position.y, ball.position.z);

            if (splash)
                splash.Emit(emitParams, 1);

            if (gm.currentState != GameState.Nursery)
                gm.DoRumble(0.3f, 1.0f);

            if (waterRings)
            {
                // Only the latest coroutine handle is kept in waterRingsCo, for OnTriggerExit to
                // stop.
                waterRingsCo = StartCoroutine(PlayWaterRings(other.transform));
            }
        }
    }

    private void OnTriggerStay(Collider other) {
            if (other.CompareTag("Ball"))
            {
                var ball = other.transform;
                var ballScript = ball.root.GetComponent<BowlingBall>();

                if (overrideSpline != null)
                {
                    // Each physics step, the ball is projected onto the spline and the current
                    // follows the spline direction at that point. This also overwrites
                    // flowOverride, which OnTriggerEnter and the gizmo then read.
                    SplineSample sample = overrideSpline.Project(ball.position, 0, 1);

                    flowOverride = sample.forward;

                    ballScript.flowCurrent = flowOverride.normalized * flowStrength;
                }

            }
    }


    private void OnTriggerExit(Collider other) {
        if (other.CompareTag("Ball"))
        {
            var ballScript = other.GetComponentInParent<BowlingBall>();

            ballScript.floating = false;
            ballScript.antiGrav = false;
            // Gravity is switched back on at exit whether or not this volume had antigrav set.
            ballScript.ToggleGravity(true);

            if (waterRingsCo != null)
                StopCoroutine(waterRingsCo);
        }
    }

    void OnDrawGizmosSelected(){
        Vector3 direction = transform.forward;

        if (flowOverride != Vector3.zero) { 
            direction = flowOverride.normalized;
        }

        DrawArrow.ForGizmo(transform.position, (direction * flowStrength), arrowHeadLength:1f, arrowHeadAngle:20f);
    }

    Coroutine waterRingsCo;

    IEnumerator PlayWaterRings(Transform t)
    {

        // Emits one ring every 0.1 s at the water height under the ball, until the ball's
        // transform is destroyed or the coroutine is stopped.
        while (t)
        {
            ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
            emitParams.position = new Vector3(t.position.x, transform.position.y, t.position.z);
            waterRings.Emit(emitParams, 1);

            yield return new WaitForSeconds(0.1f);
        }

        yield return null;
    }
}
