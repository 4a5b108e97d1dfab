using UnityEngine;

/// <summary>
/// Queues every unlock in the array on Start, unless it is empty or its first element is null.
/// </summary>
public class UnlockAchievementOnAwake : MonoBehaviour
{
    public UnlockScriptableObject[] unlockData;

    GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;

        
        if(unlockData.Length > 0 && unlockData[0] != null)
        {
            foreach(UnlockScriptableObject unlock in unlockData)
            {
                gm.unlockManager.AddToQueue(unlock);
            }
            
        }

    }
}
