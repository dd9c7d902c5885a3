// Stand-in for Unity's UI components: plain holders of the members the scripts use.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;

        public RectTransform rectTransform => (RectTransform)gameObject.transform;
    }

    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
