/*
 * Asset created from the editor menu that holds a cheat's name and whether it blocks achievements.
 * Both values are set in the inspector and can only be read from code.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New CheatData", menuName = "Cheat Data", order = 66)]
public class CheatScriptableObject : ScriptableObject
{
    public string CheatName
    {
        get { return cheatName; }
    }
    [SerializeField]
    private string cheatName;
    
    public bool BlockAchievements
    {
        get { return blockAchievements; }
    }
    [SerializeField]
    private bool blockAchievements;
}
