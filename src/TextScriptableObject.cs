/*
 * Asset holding a main text and its shadow text, edited as multi-line fields and exposed
 * read-only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New TextData", menuName = "Text Data", order = 56)]
public class TextScriptableObject : ScriptableObject
{
    public string TextMain => textMain;
    public string TextShadow => textShadow;
    [SerializeField, TextArea(5, 20)] string textMain;
    [SerializeField, TextArea(5, 20)] string textShadow;
}
