/*
 * Turns an object into a collectable ball. On Start it shows the mesh, material and scale from
 * ballData. When a Ball-tagged collider enters while uses remain, it adds that ball to the
 * GameManager, plays the pickup, launch and delayed voice sounds, and spins the ring. Once no uses
 * remain, it disables its collider, shrinks away and deactivates.
 */
using UnityEngine;
using DG.Tweening;

public class Pickup_Ball : MonoBehaviour
{
    public BowlingBallScriptableObject ballData;
    public GameObject ballDisplay;

    private MeshFilter ballMesh;
    private Renderer ballRend;
    private Transform ballTransform;

    public Transform ringTransform;

    private Collider col;

    public int collectTimes = 1;

    private GameManager gm;

    [Header("Audio")]
    public AudioClip clip;
    public float ballScale = 1;
    public float volume = 0.5f;
    public float pitch = 1f;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;

        ballMesh = ballDisplay.GetComponent<MeshFilter>();
        ballRend = ballDisplay.GetComponent<Renderer>();
        ballTransform = ballDisplay.transform;

        // SetBallData uses the components cached above, so it must not be called before Start has
        // run.
        col = GetComponentInChildren<Collider>();

        SetBallData(ballData);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball" && collectTimes > 0)
        {
            collectTimes -= 1;
            gm.AddBall(ballData, true);
            gm.audioManager.PlayPositioned(clip, transform.position, volume, pitch);
            gm.audioManager.PlayPositioned(ballData.SFXLaunch, transform.position, ballData.LaunchVol, ballData.LaunchPitch);
            DOVirtual.DelayedCall(0.15f, () =>
            {
                gm.audioManager.PlayLocal(ballData.VoiceLine, 0.45f, 1f);
            }, true);

            ringTransform.localEulerAngles = Vector3.zero;
            // Resetting the angle first makes each spin a full three turns: 1080 degrees over two
            // seconds.
            ringTransform.DORotate(new Vector3(0, 1080, 0), 2, RotateMode.LocalAxisAdd).SetEase(Ease.OutSine);
        }

        // This check runs for any collider that enters, not just the ball. With collectTimes at 1,
        // the first pickup drops it to 0 and the pickup vanishes in the same call.
        if (collectTimes <= 0)
        {
            float time = 0.45f;

            col.enabled = false;
            gameObject.transform.DOScale(Vector3.zero, time).SetEase(Ease.Linear);

            DOVirtual.DelayedCall(time, () =>
            {
                gameObject.SetActive(false);
            }, true);
        }
    }

    public void SetBallData(BowlingBallScriptableObject bowlingBallData)
    {
        ballData = bowlingBallData;
        ballMesh.mesh = bowlingBallData.BallModel;
        ballRend.material = bowlingBallData.BallMaterial;
        ballTransform.localScale = bowlingBallData.BallScale * ballScale;
    }
}
