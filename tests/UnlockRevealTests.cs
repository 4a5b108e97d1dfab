using Example;
using MText;
using UnityEngine;
using Xunit;

public class UnlockRevealTests : GameTest {
    [Fact]
    public void QueuedWorldsThenSkinsAreShownOneByOneAndTheSkinsAreSaved() {
        GameManager gm = Game();
        UnlockManager unlocks = gm.unlockManager;
        unlocks.unlockText.gameObject.AddComponent<PlayMakerFSM>();
        MenuScript menu = Menu(gm);
        unlocks.unlockMenu = Make<UI_Submenu>("Unlock Menu", menu.transform);

        var world = SceneKit.Asset<WorldDataScriptableObject>("World2", ("worldName", "Viridis"));
        SkinScriptableObject plain = Skin("Plain", ""), gold = Skin("Gold", "Golden");
        gm.BallSkinManager.allSkins.AddRange(new[] { plain, gold });
        unlocks.AddToQueue(Achievement("Viridis Open", "ACH_WORLD", new[] { plain, gold }, new[] { world }));

        UnlockDisplayManager reveal = Make<UnlockDisplayManager>("Reveal");
        reveal.worldDisplayObject.AddComponent<MeshRenderer>();
        reveal.skinDisplayObject.AddComponent<MeshRenderer>();
        reveal.skinDisplayObject.AddComponent<MeshFilter>();
        reveal.textModular.gameObject.AddComponent<PlayMakerFSM>();
        Modular3DText text = reveal.textModular;
        Run(0.6f);

        Assert.Equal("Viridis", text.Text);
        Assert.Equal("New World Unlocked", unlocks.unlockText.text);
        Assert.True(reveal.worldDisplayObject.activeSelf);
        Assert.Same(world.PreviewTexture, Block(reveal.worldDisplayObject.GetComponentInChildren<Renderer>(), 0).GetTexture("_MainTex"));
        Assert.Empty(unlocks.unlockQueue);
        Assert.True(ES3.Load("SkinUnlocked_Plain", gm.saveName, false));
        Assert.True(ES3.Load("SkinUnlocked_Gold", gm.saveName, false));

        unlocks.DisplayManagerNext();
        Assert.Equal("Golden", text.Text);
        Assert.Equal("New Skin Unlocked", unlocks.unlockText.text);
        Assert.False(unlocks.unlockButton.gameObject.activeSelf);
        Run(1.1f);
        Assert.True(unlocks.unlockButton.gameObject.activeSelf);
        Assert.True(reveal.skinDisplayObject.activeSelf);

        unlocks.DisplayManagerNext();
        Assert.Equal("Plain", text.Text);

        unlocks.DisplayManagerNext();
        Assert.Equal("", text.Text);
        Assert.False(unlocks.unlockWaiting);
        Run(1.1f);
        Assert.Equal("Menu_Swap", menu.menuSwapFSM.SentEvents[^1]);
        Assert.Same(unlocks.unlockMenu.returnMenu, Target(menu));
    }
}
