/*
 * Editor-created asset describing one world: its name, description, voice line, lanes, preview
 * texture, music track list and pin texture. Each is set in the inspector and exposed read-only
 * through a property.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New WorldData", menuName = "World Data", order = 53)]
public class WorldDataScriptableObject : ScriptableObject
{
    [SerializeField] string worldName = "Default";
    [SerializeField] string worldDescription = "Balls are thrown here";
    [SerializeField] AudioClip voiceLine;
    /// <summary>
    /// Each entry is a LaneDataScriptableObject, so a world groups lane assets rather than scene
    /// names.
    /// </summary>
    [SerializeField] LaneDataScriptableObject[] lanes;
    [SerializeField] Texture2D previewTexture;
    [SerializeField] AudioClip[] trackList;
    [SerializeField] Texture pinTexture;

    public string WorldName
    {
        get { return worldName; }
    }

    public string WorldDescription
    {
        get { return worldDescription; }
    }

    public AudioClip VoiceLine
    {
        get { return voiceLine; }
    }

    public LaneDataScriptableObject[] Lanes
    {
        get { return lanes; }
    }

    public Texture2D PreviewTexture
    {
        get { return previewTexture; }
    }

    public AudioClip[] TrackList
    {
        get { return trackList; }
    }

    public Texture PinTexture
    {
        get { return pinTexture; }
    }
}
