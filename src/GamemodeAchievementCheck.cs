/*
 * Gates a game mode button on a saved achievement flag. Each time the object is enabled, it loads
 * the bool stored under achName from GameManager's save file, false if absent. It then shows
 * either the unlocked look or a locked, 70%-opaque, non-interactable one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamemodeAchievementCheck : MonoBehaviour
{
    public string achName;
    GameManager gm;
[SerializeField] Button b;
    [SerializeField] Image image;
    public Sprite imLocked;
    public Sprite imUnlocked;
    public GameObject text;

    void OnEnable()
    {
        gm = GameManager.Instance;

        if (ES3.Load<bool>(achName, gm.saveName, false))
        {
            b.interactable = true;
            image.sprite = imUnlocked;
            image.color = new Color(1, 1, 1, 1);
            text.SetActive(true);
        }
        else
        {
            b.interactable = false;
            image.sprite = imLocked;
            image.color = new Color(1, 1, 1, 0.7f);
            text.SetActive(false);
        }
    }
}
