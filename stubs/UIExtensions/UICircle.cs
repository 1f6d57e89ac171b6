// Stand-in for UnityEngine.UI.Extensions' UICircle graphic: draws nothing (an empty mesh); it
// keeps how full the circle is drawn, as the binding sets it.
namespace UnityEngine.UI.Extensions
{
    public class UICircle : Graphic
    {
        public float FillPercent { get; set; }

        internal override void Populate(VertexHelper vh) { }
    }
}
