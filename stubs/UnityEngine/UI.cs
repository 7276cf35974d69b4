// Stand-in for the game engine (Unity): the UI components and the event system the scripts use.
// Nothing is drawn; what a screen shows is read from these components.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    /// <summary>
    /// A control that can be made non-interactable; its image is the Image on the same object
    /// unless set.
    /// </summary>
    public class Selectable : Behaviour
    {
        Image m_image;

        public bool interactable = true;

        public Image image
        {
            get { return m_image ? m_image : GetComponent<Image>(); }
            set { m_image = value; }
        }
    }

    public class Button : Selectable
    {
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public float decelerationRate = 0.135f;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The scene's event system; the host says whether the pointer is over UI.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public bool pointerOverUI;

        void OnEnable()
        {
            current = this;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return pointerOverUI;
        }
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
