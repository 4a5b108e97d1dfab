// Stand-ins for UnityEngine.UI's graphics (Graphic, MaskableGraphic, Image, RawImage) and
// CanvasScaler: nothing is drawn; the values the scripts set are kept.
namespace UnityEngine.UI {
    public abstract class Graphic : MonoBehaviour {
        public virtual Color color { get; set; } = Color.white;

        public RectTransform rectTransform => transform as RectTransform ?? GetComponent<RectTransform>();
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic {
        public enum Type {
            Simple,
            Sliced
        }

        float _fillAmount = 1f;

        public Sprite sprite;
        public Type type = Type.Simple;

        public float fillAmount {
            get => _fillAmount;
            set => _fillAmount = Mathf.Clamp01(value);
        }
    }

    public class RawImage : MaskableGraphic {
        public Texture texture;
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    }

    public class CanvasScaler : MonoBehaviour {
        public float matchWidthOrHeight;
    }
}
