/*
 * Runs the achievement list and the achievement ring inside a started game. The first test queues
 * an earned achievement before the list exists and lets one frame run. It then checks which slots
 * are empty, the earned and locked colours, the reward text and the saved skin. It also checks
 * arrow-key scrolling, including after the list is switched off and on. The second test builds a
 * four-box ring at radius 2 and a stats screen, then checks the box names, the box positions and
 * the summed stat texts.
 */
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class AchievementListTests : GameTest {
    [Fact]
    public void TheListMarksAnAchievementEarnedThroughTheQueueAndShowsItsRewards() {
        GameManager gm = Game();
        var gold = Skin("Gold", "Golden");
        var world = SceneKit.Asset<WorldDataScriptableObject>("World2", ("worldName", "Viridis"));
        UnlockScriptableObject strike = Achievement("First Strike", skins: new[] { gold }, worlds: new[] { world });
        // The earned achievement comes first and is queued before the list is built, so the list's
        // first frame has to pick it up from the queue.
        gm.unlockManager.achievementList = new() { strike, Achievement("First Spare") };
        gm.unlockManager.AddToQueue(strike);

        var canvas = new GameObject("Canvas").AddComponent<RectTransform>();
        UI_UnlockList list = Make<UI_UnlockList>(l => {
            l.unlockImageButtonMove = Make<UI_ButtonMove>("Unlock Info", canvas);
            l.unlockImages = new[] { new GameObject("Earned"), new GameObject("Locked") };
            // There are five slots for two achievements: the first three are expected to stay
            // hidden, and the current entry sits in slot 3 with the next one in slot 4.
            l.slots = Enumerable.Range(0, 5).Select(i => Make<UI_AchievementBox>("Box" + i)).ToList();
        }, "Unlock List");
        Engine.Step(1 / 60f);

        Assert.All(list.slots.Take(3), box => Assert.False(box.achievementBox.activeSelf));
        Assert.Equal("First Strike", list.slots[3].nameText.text);
        Assert.Equal(Color.green, list.slots[3].unlockImage.color);
        Assert.Equal(Color.red, list.slots[4].unlockImage.color);
        Assert.True(list.unlockImages[0].activeSelf);
        // The rewards are joined with <br> and tabs, skins before the world, and use the display
        // names Golden and Viridis rather than the asset names.
        Assert.Equal("SKINS<br>\tGolden<br>WORLD<br>\tViridis", list.unlockText.text);
        Assert.True(ES3.Load("SkinUnlocked_Gold", gm.saveName, false));

        // Half a second of holding Down is expected to move exactly one step, from index 0 to 1.
        Hold(KeyCode.DownArrow);
        Run(0.5f);

        Assert.Equal(1, list.currentIndex);
        Assert.Equal("First Spare", list.slots[3].nameText.text);
        Assert.True(list.unlockImages[1].activeSelf);
        Assert.Equal("", list.unlockText.text);

        // Switched off and on again within the scroll cooldown, the list still scrolls.
        Hold(KeyCode.UpArrow);
        list.gameObject.SetActive(false);
        list.gameObject.SetActive(true);
        Run(0.5f);
        // The index ends at 1 only if Up first went back to 0 across the reactivation and this
        // Down press then counted as a fresh step.
        Hold(KeyCode.DownArrow);
        Assert.Equal(1, list.currentIndex);
    }

    [Fact]
    public void TheRingNamesOneBoxPerAchievementAndTheStatsScreenListsTheSavedStats() {
        GameManager gm = Game();
        gm.unlockManager.achievementList = new[] { "A", "B", "C", "D" }
            .Select(n => Achievement(n)).ToList();
        AchievementRing ring = Make<AchievementRing>("Ring");
        // With radius 2 and four boxes, box 1 is expected at (0, 2, 0) and box 2 at (0, 0, -2), a
        // quarter turn apart in the y-z plane.
        ring.radius = 2;
        ring.boxPrefab = Prefab<UI_AchievementBox>("Box").gameObject;
        // Saves of one stat add up, 3 + 2 giving the "5" checked below, and a stat that was never
        // saved shows "0".
        gm.unlockManager.SaveStat("s_Strikes", 3);
        gm.unlockManager.SaveStat("s_Strikes", 2);
        gm.unlockManager.SaveStat("s_PinsKnocked", 40);
        Engine.Step(1 / 60f);
        UI_StatsScreen stats = Make<UI_StatsScreen>(s =>
            s.statText = Enumerable.Range(0, 3).Select(i => Make<TextMeshProUGUI>("Stat" + i, s.transform)).ToArray(), "Stats");

        UI_AchievementBox[] boxes = ring.parentObj.GetComponentsInChildren<UI_AchievementBox>();
        Assert.Equal(new[] { "A", "B", "C", "D" }, boxes.Select(b => b.nameText.text));
        Assert.Equal(0, Vector3.Distance(new Vector3(0, 2, 0), boxes[1].transform.localPosition), 4);
        Assert.Equal(0, Vector3.Distance(new Vector3(0, 0, -2), boxes[2].transform.localPosition), 4);
        Assert.Equal(new[] { "5", "0", "40" }, stats.statText.Select(t => t.text));
    }
}
