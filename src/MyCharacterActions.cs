/*
 * Defines the game's InControl input actions in one PlayerActionSet: movement for player one and
 * player two, camera rotation, emulated mouse movement and clicks, menu submit and cancel,
 * gameplay commands and song skipping. The constructor creates each named action and combines
 * pairs of them into one-axis or two-axis actions. Axis values therefore come from the same
 * underlying actions instead of separate inputs. The constructor attaches no bindings itself.
 */
using InControl;

public class MyCharacterActions : PlayerActionSet
{
    public PlayerAction XLeft;
    public PlayerAction XRight;
    public PlayerAction YUp;
    public PlayerAction YDown;
    public PlayerOneAxisAction MoveX;
    public PlayerOneAxisAction MoveY;
    public PlayerAction RotateLeft;
    public PlayerAction RotateRight;
    public PlayerTwoAxisAction MoveMenu;

    public PlayerAction XLeft2;
    public PlayerAction XRight2;
    public PlayerAction YUp2;
    public PlayerAction YDown2;
    public PlayerOneAxisAction MoveX2;
    public PlayerOneAxisAction MoveY2;

    public PlayerAction MouseLeft;
    public PlayerAction MouseRight;
    public PlayerAction MouseUp;
    public PlayerAction MouseDown;
    public PlayerOneAxisAction MouseX;
    public PlayerOneAxisAction MouseY;
    public PlayerAction MouseClickL;
    public PlayerAction MouseClickR;
    public PlayerAction MouseClickM;

    public PlayerAction Submit;
    public PlayerAction Cancel;

    public PlayerAction Pause;
    public PlayerAction Launch;
    public PlayerAction BallNext;
    public PlayerAction BallPrevious;
    public PlayerAction ResetLane;
    public PlayerAction ActivateAbility;
    public PlayerAction AimCamera;
    public PlayerAction SwitchCamera;

    public PlayerAction SongNext;
    public PlayerAction SongPrev;


    public MyCharacterActions()
    {
        XLeft = CreatePlayerAction("Move Left");
        XRight = CreatePlayerAction("Move Right");
        YUp = CreatePlayerAction("Move Forwards");
        YDown = CreatePlayerAction("Move Backwards");
        // One-axis actions take the negative side first, so MoveX reads -1 for XLeft and +1 for
        // XRight, and MoveY reads +1 when moving forwards.
        MoveX = CreateOneAxisPlayerAction(XLeft, XRight);
        MoveY = CreateOneAxisPlayerAction(YDown, YUp);

        RotateLeft = CreatePlayerAction("Rotate Left");
        RotateRight = CreatePlayerAction("Rotate Right");


        // The menu stick reuses player one's movement actions, so whatever drives walking also
        // navigates menus; the order is left, right, down, up.
        MoveMenu = CreateTwoAxisPlayerAction(XLeft, XRight, YDown, YUp);

        //Player 2
        XLeft2 = CreatePlayerAction("Move Left 2");
        // Player two gets its own movement actions and axes, built the same way but independent of
        // player one's.
        XRight2 = CreatePlayerAction("Move Right 2");
        YUp2 = CreatePlayerAction("Move Forwards 2");
        YDown2 = CreatePlayerAction("Move Backwards 2");
        MoveX2 = CreateOneAxisPlayerAction(XLeft2, XRight2);
        MoveY2 = CreateOneAxisPlayerAction(YDown2, YUp2);

        //Mouse
        MouseLeft = CreatePlayerAction("Mouse Left");
        MouseRight = CreatePlayerAction("Mouse Right");
        MouseUp = CreatePlayerAction("Mouse Up");
        MouseDown = CreatePlayerAction("Mouse Down");
        // Mouse movement is also built from directional actions, so MouseX and MouseY are axes
        // driven by these actions in the same way as the movement axes.
        MouseX = CreateOneAxisPlayerAction(MouseLeft, MouseRight);
        MouseY = CreateOneAxisPlayerAction(MouseDown, MouseUp);
        MouseClickL = CreatePlayerAction("Mouse Left Click");
        MouseClickR = CreatePlayerAction("Mouse Right Click");
        MouseClickM = CreatePlayerAction("Mouse Middle Click");

        Submit = CreatePlayerAction("Submit");
        Cancel = CreatePlayerAction("Cancel");

        Pause = CreatePlayerAction("Pause");
        Launch = CreatePlayerAction("Launch");
        BallNext = CreatePlayerAction("BallNext");
        BallPrevious = CreatePlayerAction("BallPrevious");
        ResetLane = CreatePlayerAction("ResetLane");
        ActivateAbility = CreatePlayerAction("ActivateAbility");
        AimCamera = CreatePlayerAction("AimCamera");
        SwitchCamera = CreatePlayerAction("SwitchCamera");

        // SongNext and SongPrev are the actions the MIDI playlist polls with WasPressed to change
        // tracks.
        SongNext = CreatePlayerAction("SongNext");
        SongPrev = CreatePlayerAction("SongPrev");
    }
}
