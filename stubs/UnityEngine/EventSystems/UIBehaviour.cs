// Stands in for the Unity engine: UnityEngine.EventSystems (the UI base class and pointer data).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start() { }
        protected virtual void OnDestroy() { }
    }

    // What a pointer event carries; the stand-in's UI needs nothing from it, so it is empty.
    public class PointerEventData
    {
        public PointerEventData() { }
    }
}
