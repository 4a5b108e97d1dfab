/*
 * Editor-created asset describing one lane: its names, scene to load, mesh, time limit, medal
 * score thresholds, preview prefab and ball loadout. Values are set in the inspector and exposed
 * through get-only properties. timeLimit and lanePreviewPrefab are also public fields, so code can
 * write those two.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New LaneData", menuName = "Lane Data", order = 52)]
public class LaneDataScriptableObject : ScriptableObject
{
    [SerializeField] string laneName = "Default";
    [SerializeField] string laneDesignation = "Stage 1-1";
    [SerializeField] string sceneName = "1-1";
    [SerializeField] Mesh laneMesh;
    /// <summary>
    /// Default of 45; it is the one field here with no property and is reached directly.
    /// </summary>
    [SerializeField] public int timeLimit = 45;
    /// <summary>
    /// Defaults rise 50, 100, 150 from bronze to gold.
    /// </summary>
    [SerializeField] int scoreBronze = 50;
    [SerializeField] int scoreSilver = 100;
    [SerializeField] int scoreGold = 150;
    [SerializeField] public GameObject lanePreviewPrefab;
    [SerializeField] BowlingBallScriptableObject[] ballLoadout;


    public string LaneName
    {
        get { return laneName; }
    }

    public string LaneDesignation
    {
        get { return laneDesignation; }
    }

    public string SceneName
    {
        get { return sceneName; }
    }

    public Mesh LaneMesh
    {
        get { return laneMesh; }
    }

    public int ScoreBronze
    {
        get { return scoreBronze; }
    }

    public int ScoreSilver
    {
        get { return scoreSilver; }
    }

    public int ScoreGold
    {
        get { return scoreGold; }
    }

    public GameObject LanePreviewPrefab
    {
        get { return lanePreviewPrefab; }
    }

    public BowlingBallScriptableObject[] BallLoadout
    {
        get { return ballLoadout; }
    }

}
