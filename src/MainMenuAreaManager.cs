/*
 * Registers itself on the game manager in Start, then keeps one chosen area of areaArray active:
 * ActivateArea hides every other entry and shows the chosen one.
 */
using UnityEngine;

public class MainMenuAreaManager : MonoBehaviour
{
    GameManager gm;
    public GameObject[] areaArray;

    void Start()
    {
        gm = GameManager.Instance;
        gm.mainMenuAreaManager = this;
    }

    public void ActivateArea(int index)
    {
        foreach (GameObject a in areaArray)
        {
            if (a != areaArray[index])
            {
                a.SetActive(false);
            }
        }
        areaArray[index].SetActive(true);
    }
}
