using UnityEngine;

/// <summary>
/// Queues every unlock in the array on Start. Only element 0 is null-checked, so an empty array
/// throws.
/// </summary>
public class UnlockAchievementOnAwake : MonoBehaviour
{
    public UnlockScriptableObject[] unlockData;

    GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;

        
        if(unlockData[0] != null)
        {
            foreach(UnlockScriptableObject unlock in unlockData)
            {
                gm.unlockManager.AddToQueue(unlock);
            }
            
        }

    }
}
