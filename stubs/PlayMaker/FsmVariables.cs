// Stand-in for PlayMaker's FSM variables: a named variable is created on first lookup and the same
// one is returned afterwards, so FindFsmBool("x").Value reads false rather than failing.
using System.Collections.Generic;

namespace HutongGames.PlayMaker {
    public abstract class NamedVariable {
    }

    public class FsmBool : NamedVariable {
        public bool Value { get; set; }
    }

    public class FsmGameObject : NamedVariable {
        public UnityEngine.GameObject Value { get; set; }
    }

    public class FsmObject : NamedVariable {
        public UnityEngine.Object Value { get; set; }
    }

    public class FsmVariables {
        private readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

        public FsmBool FindFsmBool(string name) => Get<FsmBool>(name);
        public FsmGameObject FindFsmGameObject(string name) => Get<FsmGameObject>(name);
        public FsmObject GetFsmObject(string name) => Get<FsmObject>(name);

        private T Get<T>(string name) where T : NamedVariable, new() {
            string key = typeof(T).Name + ":" + name;
            if (!variables.TryGetValue(key, out NamedVariable variable)) {
                variable = new T();
                variables[key] = variable;
            }
            return (T)variable;
        }
    }
}
