// Stand-ins for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events, Canvas)
// and TextMeshPro (TMPro). Not Unity: nothing is drawn; the EventSystem keeps the selection, sends
// select and deselect, moves it with Up/Down and clicks the selected Button with Return.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public void Select() => EventSystem.current.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        private void OnEnable() => current = this;

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject) return;
            var old = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            if (old)
                foreach (var h in old.GetComponents<IDeselectHandler>()) h.OnDeselect(new BaseEventData());
            if (selected)
                foreach (var h in selected.GetComponents<ISelectHandler>()) h.OnSelect(new BaseEventData());
        }

        private void Update()
        {
            var selected = currentSelectedGameObject;
            if (!selected) return;
            if (Input.GetKeyDown(KeyCode.UpArrow)) Move(selected, -1);
            if (Input.GetKeyDown(KeyCode.DownArrow)) Move(selected, 1);
            var button = selected.GetComponent<UI.Button>();
            if (Input.GetKeyDown(KeyCode.Return) && button && button.interactable && button.isActiveAndEnabled)
                button.onClick.Invoke();
        }

        // To the previous or next interactable sibling Selectable.
        private void Move(GameObject from, int step)
        {
            var parent = from.transform.parent;
            if (parent == null) return;
            for (var i = parent.children.IndexOf(from.transform) + step; i >= 0 && i < parent.childCount; i += step)
            {
                var s = parent.GetChild(i).GetComponent<UI.Selectable>();
                if (s && s.interactable && s.isActiveAndEnabled)
                {
                    SetSelectedGameObject(s.gameObject);
                    return;
                }
            }
        }
    }
}

namespace TMPro
{
    public enum TextOverflowModes
    {
        Overflow,
        Ellipsis,
        Truncate
    }

    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
        public int maxVisibleCharacters = 99999;
        public TextOverflowModes overflowMode;

        public void SetText(string sourceText, bool syncTextInputBox = true) => text = sourceText;
    }

    [UnityEngine.RequireComponent(typeof(UnityEngine.RectTransform))]
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
