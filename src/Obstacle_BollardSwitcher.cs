/*
 * Toggles between two groups of PlayMaker state machines. When activated becomes true, group1
 * receives _objActivate and group2 receives _objDeactivate, and the next call reverses them.
 */
using UnityEngine;

public class Obstacle_BollardSwitcher : MonoBehaviour
{
    public PlayMakerFSM[] group1;
    public PlayMakerFSM[] group2;

    public bool activated;

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    public void SwitchGroups()
    {
        activated = !activated;
        if (activated)
        {
            foreach (var item in group1)
            {
                item.SendEvent("_objActivate");
            }
            foreach (var item in group2)
            {
                item.SendEvent("_objDeactivate");
            }
            return;
        }
        foreach (var item in group2)
        {
            item.SendEvent("_objActivate");
        }
        foreach (var item in group1)
        {
            item.SendEvent("_objDeactivate");
        }
    }
}
