using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J34_AchievementList : GameTest {
    static UnlockScriptableObject Achievement(string name, SkinScriptableObject[] skins, WorldDataScriptableObject[] worlds) =>
        SceneKit.Asset<UnlockScriptableObject>("ACH " + name, ("achievementName", name), ("skinUnlocks", skins), ("worldUnlocks", worlds));

    [Fact]
    public void TheListMarksAnAchievementEarnedThroughTheQueueAndShowsItsRewards() {
        GameManager gm = Game();
        var gold = SceneKit.Asset<SkinScriptableObject>("Gold", ("nameOverride", "Golden"));
        var world = SceneKit.Asset<WorldDataScriptableObject>("World2", ("worldName", "Viridis"));
        UnlockScriptableObject strike = Achievement("First Strike", new[] { gold }, new[] { world });
        gm.unlockManager.achievementList = new() { strike, Achievement("First Spare", new SkinScriptableObject[0], new WorldDataScriptableObject[0]) };
        gm.unlockManager.AddToQueue(strike);

        var canvas = new GameObject("Canvas").AddComponent<RectTransform>();
        var listObj = new GameObject("Unlock List");
        listObj.SetActive(false);
        UI_UnlockList list = listObj.AddComponent<UI_UnlockList>();
        SceneKit.Fill(list);
        list.unlockImageButtonMove = Make<UI_ButtonMove>("Unlock Info", canvas);
        list.unlockImages = new[] { new GameObject("Earned"), new GameObject("Locked") };
        list.slots = Enumerable.Range(0, 5).Select(i => Make<UI_AchievementBox>("Box" + i)).ToList();
        listObj.SetActive(true);
        Engine.Step(1 / 60f);

        Assert.All(list.slots.Take(3), box => Assert.False(box.achievementBox.activeSelf));
        Assert.Equal("First Strike", list.slots[3].nameText.text);
        Assert.Equal(Color.green, list.slots[3].unlockImage.color);
        Assert.Equal(Color.red, list.slots[4].unlockImage.color);
        Assert.True(list.unlockImages[0].activeSelf);
        Assert.Equal("SKINS<br>\tGolden<br>WORLD<br>\tViridis", list.unlockText.text);
        Assert.True(ES3.Load("SkinUnlocked_Gold", gm.saveName, false));

        Input.PressKey(KeyCode.DownArrow);
        Engine.Step(1 / 60f);
        Input.ReleaseKey(KeyCode.DownArrow);
        Run(0.5f);

        Assert.Equal(1, list.currentIndex);
        Assert.Equal("First Spare", list.slots[3].nameText.text);
        Assert.True(list.unlockImages[1].activeSelf);
        Assert.Equal("", list.unlockText.text);
    }

    [Fact]
    public void TheRingNamesOneBoxPerAchievementAndTheStatsScreenListsTheSavedStats() {
        GameManager gm = Game();
        gm.unlockManager.achievementList = new[] { "A", "B", "C", "D" }
            .Select(n => Achievement(n, new SkinScriptableObject[0], new WorldDataScriptableObject[0])).ToList();
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        AchievementRing ring = Make<AchievementRing>("Ring");
        ring.radius = 2;
        ring.boxPrefab = Make<UI_AchievementBox>("Box", prefabs.transform).gameObject;
        gm.unlockManager.SaveStat("s_Strikes", 3);
        gm.unlockManager.SaveStat("s_Strikes", 2);
        gm.unlockManager.SaveStat("s_PinsKnocked", 40);
        var statsObj = new GameObject("Stats");
        statsObj.SetActive(false);
        UI_StatsScreen stats = statsObj.AddComponent<UI_StatsScreen>();
        stats.statText = Enumerable.Range(0, 3).Select(i => Make<TextMeshProUGUI>("Stat" + i, statsObj.transform)).ToArray();

        Engine.Step(1 / 60f);
        statsObj.SetActive(true);

        UI_AchievementBox[] boxes = ring.parentObj.GetComponentsInChildren<UI_AchievementBox>();
        Assert.Equal(new[] { "A", "B", "C", "D" }, boxes.Select(b => b.nameText.text));
        Assert.Equal(0, Vector3.Distance(new Vector3(0, 2, 0), boxes[1].transform.localPosition), 4);
        Assert.Equal(0, Vector3.Distance(new Vector3(0, 0, -2), boxes[2].transform.localPosition), 4);
        Assert.Equal(new[] { "5", "0", "40" }, stats.statText.Select(t => t.text));
    }
}
