/*
 * Activates its indexed area through the registered main menu area manager on Start and on every
 * enable.
 */
using UnityEngine;

public class MainMenuSelectArea : MonoBehaviour
{
    GameManager gm;
    public int index;

    void Start()
    {
        gm = GameManager.Instance;
        gm.mainMenuAreaManager.ActivateArea(index);
    }

    void OnEnable()
    {
        gm = GameManager.Instance;
        gm.mainMenuAreaManager.ActivateArea(index);
    }
}
