// Stand-in for InControl's PlayerOneAxisAction and PlayerTwoAxisAction (small working replacement): axes made
// from negative/positive PlayerActions, read after those actions each frame.

namespace InControl {
    public class PlayerOneAxisAction : OneAxisInputControl {
        readonly PlayerAction negative;
        readonly PlayerAction positive;

        internal PlayerOneAxisAction(PlayerAction negativeAction, PlayerAction positiveAction) {
            negative = negativeAction;
            positive = positiveAction;
        }

        /// <summary>Value is positive minus negative, -1..1.</summary>
        internal void Update() => CommitWithValue(positive.Value - negative.Value);
    }

    public class PlayerTwoAxisAction {
        readonly PlayerAction left, right, down, up;

        internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY) {
            left = negativeX;
            right = positiveX;
            down = negativeY;
            up = positiveY;
        }

        public float X { get; private set; }
        public float Y { get; private set; }

        internal void Update() {
            X = right.Value - left.Value;
            Y = up.Value - down.Value;
        }
    }
}
