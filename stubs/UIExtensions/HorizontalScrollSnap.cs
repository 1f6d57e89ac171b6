// Stand-in for UnityEngine.UI.Extensions' HorizontalScrollSnap component: no scrolling is drawn;
// it keeps the current page. GoToScreen moves there at once, raising the page-changed event and
// then the change-end event with the new page.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    [Serializable]
    public class SelectionPageChangedEvent : UnityEvent<int> { }

    [Serializable]
    public class SelectionChangeEndEvent : UnityEvent<int> { }

    public class HorizontalScrollSnap : MonoBehaviour
    {
        public int StartingScreen;

        public SelectionPageChangedEvent OnSelectionPageChangedEvent = new SelectionPageChangedEvent();
        public SelectionChangeEndEvent OnSelectionChangeEndEvent = new SelectionChangeEndEvent();

        public int CurrentPage { get; private set; }

        void Start()
        {
            CurrentPage = StartingScreen;
        }

        public void GoToScreen(int screenIndex)
        {
            CurrentPage = screenIndex;
            OnSelectionPageChangedEvent.Invoke(screenIndex);
            OnSelectionChangeEndEvent.Invoke(screenIndex);
        }
    }
}
