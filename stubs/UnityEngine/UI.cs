// Stand-in for the Unity engine: uGUI Image, Text, Button and the pointer event interfaces.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public float eventAlphaThreshold;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite;
    }

    // image is the object's own Image unless set.
    public class Button : MonoBehaviour
    {
        Image targetImage;
        public Image image { get => targetImage ?? GetComponent<Image>(); set => targetImage = value; }
        public SpriteState spriteState;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}
