/*
 * Keeps a preview model in step with the ball currently selected in the game manager's lineup,
 * copying that ball's mesh and material whenever the selection changes.
 */
using UnityEngine;

public class UI_BallDisplay : MonoBehaviour
{
    public BowlingBallScriptableObject ballData;

    public GameObject ballDisplay;

    MeshFilter ballMesh;
    Renderer ballRend;

    GameManager gm;

    private void Start()
    {
        gm = GameManager.Instance;

        ballMesh = ballDisplay.GetComponent<MeshFilter>();
        ballRend = ballDisplay.GetComponent<Renderer>();
    }

    private void Update()
    {
        // Compares by reference every frame, so the mesh and material are reassigned only when a
        // different ball asset becomes selected.
        if (ballData != gm.ballLineup[gm.ballIndex])
        {
            SetBallData(gm.ballLineup[gm.ballIndex]);
        }
    }

    public void SetBallData(BowlingBallScriptableObject bowlingBallData)
    {
        ballData = bowlingBallData;

        ballMesh.mesh = bowlingBallData.BallModel;
        ballRend.material = bowlingBallData.BallMaterial;
    }
}
