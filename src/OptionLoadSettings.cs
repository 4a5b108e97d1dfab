/*
 * Restores a settings control at startup: a slider gets a float and a toggle gets a bool, stored
 * under varName in the GameManager's save file, with the defaults used when nothing is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionLoadSettings : MonoBehaviour
{
    public Slider sliderObj;
    public Toggle toggleObj;

    public string varName;
    public float defaultFloat;
    public bool defaultBool;

    public ToggleCheckMark markScript;

    // Start is called before the first frame update
    void Start()
    {
        GameManager gm = GameManager.Instance;

        if (sliderObj)
        {
            // The WithoutNotify setters keep the load from firing the control's change listeners.
            sliderObj.SetValueWithoutNotify(ES3.Load<float>(varName, gm.saveName, defaultFloat));
        }
        else if (toggleObj)
        {
            toggleObj.SetIsOnWithoutNotify(ES3.Load<bool>(varName, gm.saveName, defaultBool));
            markScript.ToggleColor(toggleObj.isOn);
        }
        
    }
}
