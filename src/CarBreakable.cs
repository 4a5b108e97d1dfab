/*
 * Replaces this object with a pooled explosion, a spawned destroyed version and a positioned
 * sound, then destroys the original. A collision with a Ball-tagged rigidbody uses the overload
 * that also pushes the debris.
 */
using UnityEngine;

public class CarBreakable : MonoBehaviour
{
    private GameManager gm;
    public Vector3 explosionScale = Vector3.one;

    public GameObject destroyedPrefab;
    
    public AudioClip clip;
    public float vol;
    public float pitch;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody.CompareTag("Ball"))
        {
            BlowUp(collision.relativeVelocity);
        }
    }

    public void BlowUp()
    {
        gm.GetPoolExplosion(transform.position, explosionScale);
        Instantiate(destroyedPrefab, transform.position, transform.rotation);
        gm.audioManager.PlayPositioned(clip, transform.position, vol, pitch);
        Destroy(gameObject);
    }
    public void BlowUp(Vector3 colVelocity)
    {
        gm.GetPoolExplosion(transform.position, explosionScale);
        // The collision's relative velocity is applied as an instant velocity change to the first
        // rigidbody found in the spawned object's hierarchy.
        Instantiate(destroyedPrefab, transform.position, transform.rotation).GetComponentInChildren<Rigidbody>().AddForce(colVelocity, ForceMode.VelocityChange);
        gm.audioManager.PlayPositioned(clip, transform.position, vol, pitch);
        Destroy(gameObject);
    }
}
