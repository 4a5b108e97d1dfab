/*
 * Runs a horizontal carousel of world cards. Each step tweens every card by posOffset over 0.25
 * seconds, scales the selected card to full size and the others to 0.8, and records the selection
 * in worldIndex and currentWorld. Stepping past either end wraps around by rebuilding the layout
 * with SetButtonPositions or SetButtonPositionsEnd, which put the selected card at defaultPos.
 * SetWorld then hands the chosen card's world to GameManager, opens the lane menu and plays the
 * world's voice line.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_WorldDisplay : MonoBehaviour
{
    /// <summary>
    /// Cached in Start, so SetWorld can only work after Start has run.
    /// </summary>
    private GameManager gm;
    public GameObject laneMenu;

    public UI_WorldSelectButton currentWorld;
    public RectTransform[] worldButtons;
    public Vector3 defaultPos;
    public Vector3 posOffset;

    /// <summary>
    /// Index into worldButtons of the selected card. The step and layout methods keep it between 0
    /// and Length - 1.
    /// </summary>
    [SerializeField] int worldIndex;

    private void Start()
    {
        gm = GameManager.Instance;
        // OnEnable also lays out the cards, and Unity runs OnEnable before Start on first
        // activation, so the first layout happens twice.
        SetButtonPositions();
    }

    private void OnEnable()
    {
        SetButtonPositions();
    }

    public void IncrementButtonPosition()
    {
        // On the last card, the step wraps to the first card and rebuilds the whole layout instead
        // of shifting, then returns.
        if(worldIndex < worldButtons.Length - 1)
        {
            worldIndex++;
        }
        else
        {
            worldIndex = 0;
            SetButtonPositions();
            return; 
        }

        foreach (RectTransform rt in worldButtons)
        {
            // A move still running is finished first, so a quick second press steps from the slot.
            rt.DOKill(true);
            // Cards move left by posOffset, so the next card slides into the slot the selected
            // card held. The z value is then forced to be non-negative.
            Vector3 newPos = rt.localPosition - posOffset;
            newPos = new Vector3(newPos.x, newPos.y, Mathf.Abs(newPos.z));

            rt.DOLocalMove(newPos, 0.25f, false);

            if (rt == worldButtons[worldIndex])
            {
                rt.DOScale(Vector3.one, 0.25f);
            }
            else
            {
                rt.DOScale(new Vector3(0.8f, 0.8f, 1), 0.25f);
            }
        }

        currentWorld = worldButtons[worldIndex].GetComponent<UI_WorldSelectButton>();
    }

    public void DeccrementButtonPosition()
    {
        if (worldIndex > 0)
        {
            worldIndex--;
        }
        else
        {
            // From the first card, the step wraps to the last card, and SetButtonPositionsEnd lays
            // out the row so that card sits at defaultPos.
            worldIndex = worldButtons.Length - 1;
            SetButtonPositionsEnd();
            return;
        }

        foreach (RectTransform rt in worldButtons)
        {
            // A move still running is finished first, so a quick second press steps from the slot.
            rt.DOKill(true);
            Vector3 newPos = rt.localPosition + posOffset;
            newPos = new Vector3(newPos.x, newPos.y, Mathf.Abs(newPos.z));

            rt.DOLocalMove(newPos, 0.25f, false);

            if (rt == worldButtons[worldIndex])
            {
                rt.DOScale(Vector3.one, 0.25f);
            }
            else
            {
                rt.DOScale(new Vector3(0.8f, 0.8f, 1), 0.25f);
            }
        }

        currentWorld = worldButtons[worldIndex].GetComponent<UI_WorldSelectButton>();
    }

    /// <summary>
    /// Lays cards out from index 0. The first card lands at defaultPos, as the selected card does in
    /// SetButtonPositionsEnd, e.g. defaultPos x=100, offset x=300 gives x = 100, 400, 700.
    /// </summary>
    public void SetButtonPositions()
    {
        worldIndex = 0;
        currentWorld = worldButtons[worldIndex].GetComponent<UI_WorldSelectButton>();

        Vector3 pos = Vector3.zero;

        for (int index = 0; index < worldButtons.Length; index++)
        {
            RectTransform rt = worldButtons[index];

            Vector3 newPos = defaultPos + pos;
            // Only x and z follow the offset; y stays pinned to defaultPos.y.
            newPos = new Vector3(newPos.x, defaultPos.y, newPos.z);

            rt.DOLocalMove(newPos, 0.25f, false);
            pos += posOffset;

            if (rt == worldButtons[worldIndex])
            {
                rt.DOScale(Vector3.one, 0.25f);
            }
            else
            {
                rt.DOScale(new Vector3(0.8f, 0.8f, 1), 0.25f);
            }
        }
    }

    public void SetButtonPositionsEnd()
    {
        worldIndex = worldButtons.Length - 1;
        currentWorld = worldButtons[worldIndex].GetComponent<UI_WorldSelectButton>();

        // Card i lands at defaultPos - posOffset * (Length - 1 - i), so the last card sits at
        // defaultPos. With three cards, defaultPos x=100 and offset x=300, the cards land at x =
        // -500, -200, 100.
        Vector3 pos = posOffset * (worldButtons.Length - 1);

        for (int index = 0; index < worldButtons.Length; index++)
        {
            RectTransform rt = worldButtons[index];

            Vector3 newPos = defaultPos - pos;
            newPos = new Vector3(newPos.x, defaultPos.y, newPos.z);

            rt.DOLocalMove(newPos, 0.25f, false);
            pos -= posOffset;

            if (rt == worldButtons[worldIndex])
            {
                rt.DOScale(Vector3.one, 0.25f);
            }
            else
            {
                rt.DOScale(new Vector3(0.8f, 0.8f, 1), 0.25f);
            }
        }
    }

    public void SetWorld()
    {
        // A card whose world is named Tutorial or Bowlour is accepted even when worldUnlocked is
        // false.
        if(currentWorld.worldUnlocked || currentWorld.worldData.WorldName == "Tutorial" || currentWorld.worldData.WorldName == "Bowlour")
        {
            gm.currentWorld = currentWorld.worldData;
            gm.SetWorld();

            MenuScript menu = gm.uiMenuManager.uiMenu.GetComponent<MenuScript>();
            menu.PlayMenuSound(1);
            menu.MenuSwapTo(laneMenu);
            gm.LaneIndexReset();

            // The lambda reads currentWorld when the 0.25 second delay ends, so if the selection
            // changes within that window, the newer world's line plays.
            DOVirtual.DelayedCall(0.25f, () => 
            { 
                gm.audioManager.PlayLocal(currentWorld.worldData.VoiceLine, 1f, 1f); 
            });
        }
    }
}
