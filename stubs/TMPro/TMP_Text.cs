// Stand-in for TextMesh Pro's text components: the text and colour are kept (colour via
// UnityEngine.UI.Graphic, so DOTween's Graphic tweens work on them); nothing is laid out or drawn.
using UnityEngine.UI;

namespace TMPro {
    public abstract class TMP_Text : MaskableGraphic {
        public string text { get; set; } = "";

        public void SetText(string sourceText) {
            text = sourceText;
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
