/*
 * On enable, fills each stat label from the save file: label i shows the saved count for
 * statList[i], or 0 when none is saved.
 */
using UnityEngine;
using TMPro;

public class UI_StatsScreen : MonoBehaviour
{
    public TextMeshProUGUI[] statText;

    private GameManager gm;

    private void OnEnable()
    {
        gm = GameManager.Instance;

        for (int i = 0; i < statText.Length; i++)
        {
            statText[i].text = ES3.Load(gm.unlockManager.statList[i], gm.saveName, 0).ToString();
        }
    }
}
