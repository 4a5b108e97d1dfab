/*
 * Shows the pin display and its background only in the main game type, checked each time the
 * object is enabled. Callers can hide single pins by index or show them all again.
 */
using UnityEngine;

public class PinDisplayManager : MonoBehaviour
{
    public GameObject[] pinsActive;
    public GameObject pinsVisible;
    public GameObject pinsBG;

    private GameManager gm;

    private void OnEnable()
    {
        gm = GameManager.Instance;

        if (gm.CurrentGameType == GameType.MAIN_GAME)
        {
            pinsVisible.SetActive(true);
            pinsBG.SetActive(true);
        }
        else
        {
            pinsVisible.SetActive(false);
            pinsBG.SetActive(false);
        }
    }

    public void DeactivatePin(int i)
    {
        // Indexes outside the array are ignored.
        if (i < pinsActive.Length && i > -1)
        {
            pinsActive[i].SetActive(false);
        }
    }

    public void ResetPins()
    {
        for (int i = 0; i < pinsActive.Length; i++)
        {
            pinsActive[i].SetActive(true);
        }
    }
}
