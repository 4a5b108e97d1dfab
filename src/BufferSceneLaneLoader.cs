using UnityEngine;

/// <summary>
/// Starts loading the lane as soon as this scene starts, without a fade.
/// </summary>
public class BufferSceneLaneLoader : MonoBehaviour
{
    private GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        gm.LoadLaneNoFade();
    }


}
