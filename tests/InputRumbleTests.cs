/*
 * The menu input module is checked to use the game's Submit, Cancel and MoveMenu actions, and a
 * bound key or device button is checked to press them. The rumble tests check that tweens drive
 * rumbleStrength and the active device's vibration. With time scale at zero, DoRumble must still
 * fade over half a second of real time, lowering the strength on every step while the device shows
 * the value from the step before. The constant, rising and eased variants are each checked at
 * their start value, strictly between start and end partway through, and at their end value.
 */
using DG.Tweening;
using InControl;
using UnityEngine;
using Xunit;

public class InputRumbleTests : GameTest {
    [Fact]
    public void MenuModuleGetsTheGameActionsAndABoundKeyFiresThem() {
        GameManager gm = Game();
        gm.currentState = GameState.Aiming;
        InControlMenuInput menuInput = Make<InControlMenuInput>();
        Input.PressKey(KeyCode.Space);
        Engine.Step(1 / 60f);

        Assert.Same(gm.characterActions.Submit, menuInput.inputModule.SubmitAction);
        Assert.Same(gm.characterActions.Cancel, menuInput.inputModule.CancelAction);
        Assert.Same(gm.characterActions.MoveMenu, menuInput.inputModule.MoveAction);
        Assert.True(menuInput.inputModule.SubmitAction.WasPressed);
        // In Aiming state, pressing Space sends only "InputAdvance" to the turn flow.
        Assert.Equal(new[] { "InputAdvance" }, gm.turnFlowFSM.SentEvents);

        // Holding Action2 on the device registers as a press of the Cancel action.
        InputManager.ActiveDevice.SetControl(InputControlType.Action2, 1);
        Engine.Step(1 / 60f);
        Assert.True(menuInput.inputModule.CancelAction.WasPressed);
    }

    [Fact]
    public void DoRumbleFadesToZeroInHalfASecondOfRealTimeWhilePausedAndTheDeviceFollows() {
        GameManager gm = Game();
        gm.currentState = GameState.Menu;
        Time.timeScale = 0;
        gm.DoRumble(1, 0.5f);
        Assert.Equal(1f, gm.rumbleStrength);

        int frames = 0;
        while (gm.rumbleStrength > 0 && frames < 60) {
            float before = gm.rumbleStrength;
            Engine.Step(1 / 60f);
            frames++;
            // The device lags one step behind: its intensity equals the strength from before this
            // step.
            Assert.Equal(before, InputManager.ActiveDevice.VibrationIntensity);
            Assert.True(gm.rumbleStrength < before);
        }
        // Half a second at 1/60 s a step is 30 steps, with one step of slack either way.
        Assert.InRange(frames, 29, 31);
        // One more step pushes the final zero strength to the device.
        Engine.Step(1 / 60f);
        Assert.Equal(0f, InputManager.ActiveDevice.VibrationIntensity);
    }

    [Theory]
    [InlineData("Constant", 1f, 0.3f)]
    [InlineData("Up", 0f, 0.8f)]
    [InlineData("Curve", 1f, 0f)]
    public void RumbleVariantsTweenFromTheirStartToTheirEnd(string kind, float start, float end) {
        GameManager gm = Game();
        gm.currentState = GameState.Menu;
        if (kind == "Constant") gm.DoRumbleConstant(1, 0.3f, 0.5f);
        else if (kind == "Up") gm.DoRumbleUp(0.8f, 0.5f);
        else gm.DoRumbleCurve(1, 0.5f, Ease.Linear);
        // Constant runs from 1 to 0.3, Up from 0 to 0.8, and Curve from 1 to 0. At 0.25 s the
        // strength must be at least 0.01 inside that range, and by 0.55 s it must have reached the
        // end value.
        Assert.Equal(start, gm.rumbleStrength);
        Run(0.25f);
        Assert.InRange(gm.rumbleStrength, System.Math.Min(start, end) + 0.01f, System.Math.Max(start, end) - 0.01f);
        Run(0.3f);
        Assert.Equal(end, gm.rumbleStrength, 4);
        Assert.Equal(end, InputManager.ActiveDevice.VibrationIntensity, 4);
    }
}
