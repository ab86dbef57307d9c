// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image, Button, Slider, ScrollRect, ... as plain data. Written for this project; not Unity's code.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public float horizontalNormalizedPosition;
    }

    public class Outline : Behaviour { }

    public class GridLayoutGroup : Behaviour
    {
        public int constraintCount = 2;
        public TextAnchor childAlignment;
    }
}
