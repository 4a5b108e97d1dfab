/*
 * Links two buttons to two obstacle groups that always hold opposite states, broadcasting
 * ActivateObstacle or DeactivateObstacle to every object under each group. Pressing one button
 * releases the other, so the other can be pressed again.
 */
using UnityEngine;

public class ButtonSwitcher : MonoBehaviour
{
    public ButtonPressable buttonOn;
    public ButtonPressable buttonOff;
    public GameObject switchGroup1;
    public GameObject switchGroup2;

    // Start is called before the first frame update
    void Start()
    {
        // The starting state matches ButtonOffSwitch: group 1 active, group 2 inactive.
        switchGroup1.BroadcastMessage("ActivateObstacle");
        switchGroup2.BroadcastMessage("DeactivateObstacle");
    }

    public void ButtonOnSwitch()
    {
        buttonOff.UnPressButton();

        if (switchGroup1)
        {
            switchGroup1.BroadcastMessage("DeactivateObstacle");
        }

        if (switchGroup2)
        {
            switchGroup2.BroadcastMessage("ActivateObstacle");
        }
    }

    public void ButtonOffSwitch()
    {
        buttonOn.UnPressButton();

        if (switchGroup1)
        {
            switchGroup1.BroadcastMessage("ActivateObstacle");
        }

        if (switchGroup2)
        {
            switchGroup2.BroadcastMessage("DeactivateObstacle");
        }
    }
}
