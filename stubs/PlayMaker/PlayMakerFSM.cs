// Stand-in for PlayMaker's PlayMakerFSM component. The state graphs are scene data and are not run:
// SendEvent only records each event name, in order, for the host to read.
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class PlayMakerFSM : UnityEngine.MonoBehaviour {
    /// <summary>Every event name passed to SendEvent, oldest first (host-facing).</summary>
    public readonly List<string> SentEvents = new List<string>();

    public FsmVariables FsmVariables { get; } = new FsmVariables();

    public void SendEvent(string eventName) {
        SentEvents.Add(eventName);
    }
}
