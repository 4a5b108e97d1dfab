using UnityEngine;
using UnityEngine.UI;

public class LoadSlider : MonoBehaviour
{
    Slider slider;
    public string variableName;
    public float defaultVal = 1;

    // Start is called before the first frame update
    void Start()
    {
        slider = GetComponent<Slider>();

        // Sets the value without firing onValueChanged, so loading does not save again or run
        // listeners; reads the game's save, where the options are kept, and uses defaultVal when
        // the key is absent.
        slider.SetValueWithoutNotify(ES3.Load<float>(variableName, GameManager.Instance.saveName, defaultVal));
    }
}
