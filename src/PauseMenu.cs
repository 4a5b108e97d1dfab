/*
 * Drives the pause screen. Each time it is enabled, it shows the first submenu and fills in the
 * bronze, silver and gold target scores of the current lane. Unpause plays the closing animation
 * and then toggles pause through the GameManager.
 */
using UnityEngine;

using TMPro;

using DG.Tweening;

public class PauseMenu : MonoBehaviour
{
    private GameManager gm;

    public UI_Submenu mainPauseMenu;

    public GameObject[] menuList;

    [Header("Target")]
    public TextMeshProUGUI bronze;
    public TextMeshProUGUI silver;
    public TextMeshProUGUI gold;

    void Start()
    {

        if (!gm)
        {
            gm = GameManager.Instance;
        }

        SetTarget();
    }

    private void OnEnable()
    {
        // OnEnable can run before Start, so the GameManager is fetched here as well.
        if (!gm)
        {
            gm = GameManager.Instance;
        }
        MenuSwapTo(menuList[0]);

        SetTarget();
    }

    void SetTarget()
    {
        bronze.text = gm.currentLane.ScoreBronze.ToString();
        silver.text = gm.currentLane.ScoreSilver.ToString();
        gold.text= gm.currentLane.ScoreGold.ToString();
    }

    public void MenuSwapTo(GameObject obj)
    {
        for (int i = 0; i < menuList.Length; i++)
        {
            menuList[i].SetActive(false);
        }
        obj.SetActive(true);

        obj.GetComponent<UI_Submenu>().MenuActivatingSub();
    }

    public void Unpause()
    {
        mainPauseMenu.MenuDeactivatingSub();

        // The delay ignores time scale, so it still elapses while the game is paused.
        DOVirtual.DelayedCall(0.6f, () =>
        {
            gm.TogglePause();
        }, true).SetUpdate(true);
    }

}
