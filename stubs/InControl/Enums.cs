// Stand-in for InControl's Key, Mouse and InputControlType enums: the values the game binds, plus obvious neighbours.
namespace InControl {
    public enum Key {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Return, Escape, Backspace, Tab,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public enum Mouse {
        None,
        LeftButton, RightButton, MiddleButton,
        NegativeX, PositiveX, NegativeY, PositiveY
    }

    public enum InputControlType {
        None,
        LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, LeftStickButton,
        RightStickUp, RightStickDown, RightStickLeft, RightStickRight, RightStickButton,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        LeftTrigger, RightTrigger, LeftBumper, RightBumper,
        Action1, Action2, Action3, Action4,
        Back, Select, Start, Menu, Options, Pause
    }
}
