// Stand-in for the Unity engine's UI components: the values the scripts set and read.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color = new Color(1, 1, 1);
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Dropdown : MonoBehaviour
    {
        public int value;
    }

    public class InputField : MonoBehaviour
    {
        public string text;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public int constraintCount;
    }
}
