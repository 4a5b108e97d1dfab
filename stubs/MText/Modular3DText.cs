// Stand-in for Modular 3D Text's Modular3DText component: keeps the text; no letters are built.
using UnityEngine;

namespace MText {
    public class Modular3DText : MonoBehaviour {
        public string Text = "";

        public void UpdateText() {
        }

        public void UpdateText(string newText) {
            Text = newText;
        }
    }
}
