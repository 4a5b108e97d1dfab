// Stand-in for InControl's Key, Mouse and InputControlType enums: the values the game binds, plus None.
namespace InControl {
    /// <summary>
    /// The members here are a short list, so their numeric values differ from InControl's full Key
    /// enum; casting these values to int does not match the library.
    /// </summary>
    public enum Key {
        None,
        A, D, E, I, J, K, L, Q, R, S, W, Z,
        Space, Return, Escape, Backspace, Tab,
        LeftShift,
        UpArrow, DownArrow, LeftArrow, RightArrow, PageUp, PageDown
    }

    public enum Mouse {
        None,
        LeftButton, RightButton, MiddleButton,
        NegativeX, PositiveX, NegativeY, PositiveY
    }

    public enum InputControlType {
        None,
        LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
        RightStickUp, RightStickDown, RightStickLeft, RightStickRight, RightStickButton,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        LeftTrigger, LeftBumper, RightBumper,
        Action1, Action2, Action3, Action4,
        Start, Menu, Options, Pause
    }
}
