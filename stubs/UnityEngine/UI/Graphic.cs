// Stands in for the Unity engine: UnityEngine.UI graphics. Nothing is drawn. A Graphic whose
// look changed (enabled, color, text, font size, sprite) rebuilds its mesh after the frame:
// an Image one quad over its rect, a Text one quad per character on a line (fontSize high,
// half as wide), top-left first; each enabled BaseMeshEffect on its object then gets ModifyMesh.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        internal bool dirty = true;

        public Color color { get { return m_Color; } set { m_Color = value; dirty = true; } }
        /// <summary>
        /// Only stores the flag, while in Unity changing raycastTarget on an enabled Graphic also
        /// adds it to or removes it from its canvas's raycast list.
        /// </summary>
        public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        internal override void OnBecameEnabled() { dirty = true; }

        internal abstract void Populate(VertexHelper vh);

        internal override void Render()
        {
            if (!dirty || !enabled) return;
            dirty = false;
            var vh = new VertexHelper();
            Populate(vh);
            foreach (var c in go.components.ToArray())
                if (c is BaseMeshEffect effect && effect.enabled && effect.awoken)
                {
                    try { effect.ModifyMesh(vh); }
                    catch (System.Exception e) { Debug.LogException(e, effect); }
                }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] bool m_PreserveAspect;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; dirty = true; } }
        /// <summary>
        /// Setting preserveAspect here neither marks the mesh dirty nor changes Populate, whereas
        /// Unity's Image rebuilds its vertices and, with a sprite, fits the quad to the sprite's
        /// aspect.
        /// </summary>
        public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; } }

        // Blank sprites have no pixel size, so the rect keeps its size.
        public void SetNativeSize() { }

        internal override void Populate(VertexHelper vh)
        {
            var half = rectTransform.sizeDelta / 2;
            vh.AddQuad(-half.x, half.y, half.x, -half.y);
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        public Text() { color = new Color(0.196f, 0.196f, 0.196f); }
        public string text { get { return m_Text; } set { m_Text = value; dirty = true; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; dirty = true; } }

        internal override void Populate(VertexHelper vh)
        {
            var size = rectTransform.sizeDelta;
            float left = -size.x / 2, top = size.y / 2, w = m_FontSize / 2f;
            for (int i = 0; i < (m_Text ?? "").Length; i++)
                vh.AddQuad(left + i * w, top, left + (i + 1) * w, top - m_FontSize);
        }
    }

    public class VertexHelper
    {
        readonly List<UIVertex> quads = new List<UIVertex>();

        // Corners clockwise from the top left.
        internal void AddQuad(float left, float top, float right, float bottom)
        {
            quads.Add(new UIVertex { position = new Vector3(left, top) });
            quads.Add(new UIVertex { position = new Vector3(right, top) });
            quads.Add(new UIVertex { position = new Vector3(right, bottom) });
            quads.Add(new UIVertex { position = new Vector3(left, bottom) });
        }

        // Two triangles a quad: corners 0, 1, 2 and 2, 3, 0.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            for (int q = 0; q + 3 < quads.Count; q += 4)
                foreach (int i in new[] { 0, 1, 2, 2, 3, 0 }) stream.Add(quads[q + i]);
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);

        internal override void OnBecameEnabled() { var g = graphic; if (g != null) g.dirty = true; }
        internal override void OnBecameDisabled(bool objectInactive)
        {
            base.OnBecameDisabled(objectInactive);
            var g = graphic;
            if (g != null) g.dirty = true;
        }
    }

    public static class DefaultControls
    {
        public struct Resources { }

        public static GameObject CreateImage(Resources resources)
        {
            var go = new GameObject("Image", false, true);
            go.AddComponent<Image>();
            return go;
        }
    }
}
