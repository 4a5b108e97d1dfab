/*
 * Tints the Image on this object with onCol or offCol according to the bool passed to ToggleColor;
 * the Image is looked up in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleCheckMark : MonoBehaviour
{
    public Color onCol = Color.green;
    public Color offCol = Color.gray;
    Image img;

    void Awake()
    {
        img = GetComponent<Image>();
    }

    public void ToggleColor(bool on)
    {
        if (on)
        {
            img.color = onCol;
        }

        else
        {
            img.color = offCol;
        }
    }

}
