using InControl;
using UnityEngine;

public class BowlingBallNursery : MonoBehaviour
{
    public BowlingBall ballScript;
    public SkinScriptableObject[] skins;
    private GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        // Int Range excludes the upper bound, so every skin can be picked; an empty array throws.
        int r = UnityEngine.Random.Range(0, skins.Length);
        ballScript.SetBallData(ballScript.ballData, skins[r]);
        // Scales the ball after SetBallData has set scale from ballData, so the nursery ball is
        // three times that size.
        transform.localScale = transform.localScale * 3;
    }
    public GameObject SelectToy()
    {
        // Int Range excludes the upper bound, so every toy can be picked.
        int r = UnityEngine.Random.Range(0, gm.nurseryManager.toys.Length);
        return gm.nurseryManager.toys[r];
    }
}
