/*
 * Each frame, screens narrower than ratioCutoff scale the UI by width and wider screens scale it
 * by height; a 4:3 screen (1.33) matches width and a 16:9 screen (1.78) matches height.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTCanvasScaler : MonoBehaviour
{
    public CanvasScaler canvasScaler;

    public float ratioCutoff = 1.5f;

    // Update is called once per frame
    void Update()
    {
        if (((float)Screen.width / Screen.height) < ratioCutoff)
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
    }
}
