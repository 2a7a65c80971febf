// Stand-in for the Unity engine: the UI graphics the scripts colour, fill and scale.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Transform rectTransform => transform;
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
    }
}
