// Stand-in for Unity's CanvasGroup: the group settings are kept; nothing is drawn.
namespace UnityEngine {
    public class CanvasGroup : Behaviour {
        public float alpha = 1f;
        public bool interactable = true;
    }
}
