// Stand-in for the Unity engine: the UI components scripts refer to (data only, nothing is drawn).
namespace UnityEngine.UI
{
    /// <summary>Shows a sprite. Adding it gives the object a RectTransform.</summary>
    public class Image : MonoBehaviour, IRequiresRectTransform
    {
        internal Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Button : MonoBehaviour
    {
    }

    /// <summary>A text label. Adding it gives the object a RectTransform.</summary>
    public class Text : MonoBehaviour, IRequiresRectTransform
    {
    }
}
