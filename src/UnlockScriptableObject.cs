/*
 * Asset describing one unlock: the skins and worlds it grants and the achievement name it is saved
 * under, each exposed through a getter.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New UnlockData", menuName = "Unlock Data", order = 65)]
public class UnlockScriptableObject : ScriptableObject
{
    [SerializeField, TextArea(1, 10)] string note;
    [SerializeField] SkinScriptableObject[] skinUnlocks;
    [SerializeField] WorldDataScriptableObject[] worldUnlocks;

    [SerializeField] string achievementName;

    public SkinScriptableObject[] SkinUnlocks { get { return skinUnlocks; } }
    public WorldDataScriptableObject[] WorldUnlocks { get { return worldUnlocks; } }
    /// <summary>
    /// UI_WorldSelectButton uses this as the save key for a world's unlocked flag.
    /// </summary>
    public string AchievementName { get { return achievementName; } }
}
