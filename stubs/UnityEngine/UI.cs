// Stand-in for Unity's UI package (not Unity's code): buttons, images and texts hold their state;
// nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick { get; } = new();
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Material material;
        public Color color = Color.white;

        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rect) rect.sizeDelta = sprite.bounds.size;
        }
    }

    public class TextGenerator
    {
        internal Text text;

        // Best fit keeps the font size when the text fits; this stand-in lays out no text.
        public int fontSizeUsedForBestFit => text.fontSize;
    }

    public class Text : Behaviour
    {
        public int fontSize = 14;
        public TextGenerator cachedTextGenerator => new() { text = this };
    }

    public class VerticalLayoutGroup : Behaviour
    {
        public TextAnchor childAlignment;
    }
}

namespace TMPro
{
    // Stand-in for TextMeshPro's text component.
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
        public float fontSize = 36;

        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
    }
}
