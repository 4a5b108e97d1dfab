/*
 * Emits numObjects particles once at Start, spaced evenly around a circle at (cos, sin, 0) times
 * radius; 10 particles land 36 degrees apart.
 */
using UnityEngine;

public class RingScript : MonoBehaviour {

    public ParticleSystem particleSys;

    public int numObjects = 10;

    public float radius = 5f;
    public float size = 1f;

    void Start () {
        MakeCircle();
    }

    // Update is called once per frame
    void Update () {
		
	}


    void MakeCircle() {

        for (int i = 0; i < numObjects; i++) {

            float angle = Mathf.PI * 2 / numObjects * i;
            float xPos = Mathf.Cos(angle) * radius;
            float yPos = Mathf.Sin(angle) * radius;

            ParticleSystem.EmitParams param = new ParticleSystem.EmitParams();
            param.position = new Vector3(xPos, yPos, 0);
            param.startSize = size;

            // The particle cap is set to the ring's count, so the system holds exactly one full
            // ring.
            particleSys.maxParticles = numObjects;

            particleSys.Emit(param, 1);
        }
    }

    private void OnDrawGizmos() {
        Gizmos.DrawWireSphere(transform.position, radius * 2);
    }
}
