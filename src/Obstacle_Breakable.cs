/*
 * Breaks when a ball hits it hard enough or when BreakObject is called. Breaking disables its
 * collider, hides its sprites and plays particles and a positioned sound with random pitch. Start
 * aligns an optional shadow to the ground below.
 */
using UnityEngine;

public class Obstacle_Breakable : MonoBehaviour
{
    Rigidbody rb;
    public float impactForce = 100;
    public float minimumBreakVel = 5;
    public GameObject sprites;
    public Transform shadow;
    public ParticleSystem pSys;
    public LayerMask mask;

    GameManager gm;

    [Header("Audio")]
    public AudioClip clip;
    public float volume = 0.5f, pitch = 1.0f, pitchVariance = 0.0f;

    void Start()
    {
        gm = GameManager.Instance;
        if(shadow != null)
        {
            SetShadowPos();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ball"))
        {
            //compare ball velocity to Break Threshold
            float dotProd = Vector3.Dot(collision.GetContact(0).normal, collision.relativeVelocity) * (collision.rigidbody.mass);


            Debug.Log("Breakable Hit: " + dotProd.ToString());

            // The measure is the impact speed along the first contact normal times the ball's
            // mass; for example, 3 units per second on a mass 2 ball gives 6, which breaks with
            // minimumBreakVel 5.
            if (dotProd > minimumBreakVel)
            {
                // An impulse opposite the ball's velocity, scaled by impactForce, pushes the ball
                // against its motion.
                collision.rigidbody.AddForce(-collision.rigidbody.velocity * impactForce, ForceMode.Impulse);
                // GetComponentInChildren also checks this object, so the first collider found,
                // here or in a child, is disabled.
                transform.GetComponentInChildren<Collider>().enabled = false;
                sprites.SetActive(false);
                pSys.Play();

                // Pitch is picked uniformly from pitch ± pitchVariance; a variance of 0 gives a
                // fixed pitch.
                float p = Random.Range(pitch - pitchVariance, pitch + pitchVariance);

                gm.audioManager.PlayPositioned(clip, transform.position, volume, p);
            }
        }
    }

    public void BreakObject()
    {
        transform.GetComponentInChildren<Collider>().enabled = false;
        sprites.SetActive(false);
        pSys.Play();

        float p = Random.Range(pitch - pitchVariance, pitch + pitchVariance);
        gm.audioManager.PlayPositioned(clip, transform.position, volume, p);
    }

    void SetShadowPos()
    {
        // The ray has no length limit but only hits layers in mask; when nothing is hit, the
        // shadow keeps its rotation.
        if (Physics.Raycast(transform.position, -Vector3.up, out RaycastHit hit, Mathf.Infinity, mask))
        {
            shadow.up = hit.normal;

        }
    }
}
