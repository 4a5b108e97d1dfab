/*
 * Menu swaps are checked from opening through to cancelling back. MenuOpen targets the default
 * menu, and MenuSwapTo retargets to a submenu page. While the page's buttons slide in, the page
 * cannot be used; once they finish, it becomes usable, its default button is selected in the event
 * system and the menu, and the selector is shown. Backspace returns to returnMenu with a third
 * swap event. The theory checks that each swap kind sends its own event once, and that a swap
 * while the graph's "swapping" flag is true is dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Example.SceneKit;

public class MenuNavigationTests : GameTest {
    [Fact]
    public void SwapToASubmenuSelectsItsDefaultAnimatesItsButtonsAndCancelGoesBack() {
        GameManager gm = Game();
        gm.currentState = GameState.Menu;
        MenuScript menu = Menu(gm);
        menu.MenuOpen();
        Assert.Same(menu.defaultMenu, Target(menu));

        // Built inactive: the menu graph enables the page it swaps to.
        GameObject pageObj = Make<RectTransform>("Options", menu.transform).gameObject;
        pageObj.SetActive(false);
        pageObj.AddComponent<CanvasGroup>();
        UI_Submenu page = pageObj.AddComponent<UI_Submenu>();
        Fill(page);
        page.returnMenu = menu.defaultMenu;
        page.selectorEnabled = true;
        UI_ButtonMove button = Make<RectTransform>("Button", pageObj.transform).gameObject.AddComponent<UI_ButtonMove>();
        // The button must slide from (-300, 0, 0) to (0, 40, 0).
        Set(button, "inactivePos", new Vector3(-300, 0, 0));
        Set(button, "activePos", new Vector3(0, 40, 0));
        page.ButtonList = new[] { button };
        page.defaultSelect = button.gameObject;

        menu.MenuSwapTo(pageObj);
        Assert.Same(pageObj, Target(menu));
        pageObj.SetActive(true);
        Engine.Step(1 / 60f);
        // MenuActivatingSub locks the page during the 2 s slide, and MenuActivated unlocks it and
        // selects defaultSelect.
        page.MenuActivatingSub();
        Assert.False(pageObj.GetComponent<CanvasGroup>().interactable);
        Run(2f);
        page.MenuActivated();
        Assert.Equal(new Vector3(0, 40, 0), button.transform.localPosition);
        Assert.Equal(1f, button.GetComponent<CanvasGroup>().alpha, 3);
        Assert.True(pageObj.GetComponent<CanvasGroup>().interactable);
        Assert.Same(button.gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.Same(button.gameObject, menu.currentSelectedItem);
        Assert.True(menu.selector.gameObject.activeSelf);

        // The selected button's select event moves the selector onto it.
        menu.SetSelectorTarget(button.transform);
        Assert.Equal(button.transform.position, menu.selector.position);

        Hold(KeyCode.Backspace);
        // The expected events are opening, the swap to the page, and the swap back caused by
        // cancel.
        Assert.Equal(new[] { "Menu_Open", "Menu_Swap", "Menu_Swap" }, menu.menuSwapFSM.SentEvents);
        Assert.Same(menu.defaultMenu, Target(menu));
    }

    [Theory]
    [InlineData("Swap", "Menu_Swap")]
    [InlineData("Quick", "Menu_SwapQuick")]
    [InlineData("Fade", "Menu_SwapFade")]
    public void ASwapSendsItsEventUnlessOneIsRunning(string kind, string swapEvent) {
        GameManager gm = Game();
        MenuScript menu = Menu(gm);
        GameObject a = new GameObject("A"), b = new GameObject("B");
        void Swap(GameObject target) {
            if (kind == "Swap") menu.MenuSwapTo(target);
            else if (kind == "Quick") menu.MenuSwapToQuick(target);
            else menu.MenuSwapToFade(target);
        }
        Swap(a);
        // The swapping flag is set after the first swap, so the second swap sends nothing and the
        // target stays A.
        menu.menuSwapFSM.FsmVariables.FindFsmBool("swapping").Value = true;
        Swap(b);
        Assert.Equal(new[] { swapEvent }, menu.menuSwapFSM.SentEvents);
        Assert.Same(a, Target(menu));
    }
}
