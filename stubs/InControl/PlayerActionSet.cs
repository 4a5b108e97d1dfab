// Stand-in for InControl's PlayerActionSet (small working replacement): creates actions and updates them each
// frame from UnityEngine.Engine.AfterInput; Engine.OnReset forgets every set and the active device.
using System.Collections.Generic;
using UnityEngine;

namespace InControl {
    public abstract class PlayerActionSet {
        static readonly List<PlayerActionSet> sets = new List<PlayerActionSet>();
        static bool hooked;

        readonly List<PlayerAction> actions = new List<PlayerAction>();
        readonly List<PlayerOneAxisAction> oneAxisActions = new List<PlayerOneAxisAction>();
        readonly List<PlayerTwoAxisAction> twoAxisActions = new List<PlayerTwoAxisAction>();

        protected PlayerActionSet() {
            Hook();
            sets.Add(this);
        }

        protected PlayerAction CreatePlayerAction(string name) {
            // The name is ignored in this stub. InControl keeps it as the action's Name.
            var action = new PlayerAction();
            actions.Add(action);
            return action;
        }

        protected PlayerOneAxisAction CreateOneAxisPlayerAction(PlayerAction negativeAction, PlayerAction positiveAction) {
            var axis = new PlayerOneAxisAction(negativeAction, positiveAction);
            oneAxisActions.Add(axis);
            return axis;
        }

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction,
                                                                PlayerAction negativeYAction, PlayerAction positiveYAction) {
            var axis = new PlayerTwoAxisAction(negativeXAction, positiveXAction, negativeYAction, positiveYAction);
            twoAxisActions.Add(axis);
            return axis;
        }

        /// <summary>
        /// Plain actions update first, so the axes built from them read this frame's values.
        /// </summary>
        void Update() {
            foreach (var action in actions) action.Update();
            foreach (var axis in oneAxisActions) axis.Update();
            foreach (var axis in twoAxisActions) axis.Update();
        }

        /// <summary>Subscribes to the engine's frame and reset hooks once (again after each reset).</summary>
        internal static void Hook() {
            if (hooked) return;
            hooked = true;
            Engine.AfterInput += UpdateAll;
            Engine.OnReset += ResetAll;
        }

        static void UpdateAll() {
            foreach (var set in sets.ToArray()) set.Update();
        }

        static void ResetAll() {
            Engine.AfterInput -= UpdateAll;
            Engine.OnReset -= ResetAll;
            hooked = false;
            sets.Clear();
            InputManager.ResetDevice();
        }
    }
}
