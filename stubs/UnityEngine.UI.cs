// Stand-in for Unity's UI components (UnityEngine.UI): plain holders of what the scripts set and read.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public float fillAmount;
        public Color color = Color.white;
    }
}
