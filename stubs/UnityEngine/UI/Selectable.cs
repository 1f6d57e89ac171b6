// Stands in for the Unity engine: UnityEngine.UI Selectable, Button and layout.
// The host and the tests click a button with Button.Press(): the pointer events a tap on it
// gives (enter, down, up, click, exit), when its object is active; OnPointerClick invokes
// onClick only while the button is interactable.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool IsInteractable() { return m_Interactable; }

        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        protected Button() { }

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (enabled && go.activeInHierarchy && IsInteractable()) m_OnClick.Invoke();
        }

        public void Press()
        {
            if (destroyed || !go.activeInHierarchy) return;
            var data = new PointerEventData();
            OnPointerEnter(data);
            OnPointerDown(data);
            OnPointerUp(data);
            OnPointerClick(data);
            OnPointerExit(data);
        }
    }

    public class LayoutGroup : UIBehaviour { }

    public static class LayoutRebuilder
    {
        // Layout is not computed here: children keep the positions they were given.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
