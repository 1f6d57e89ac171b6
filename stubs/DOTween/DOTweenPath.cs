// Stand-in for DOTween's DOTweenPath component (DG.Tweening): here it only holds the path's
// waypoints, which the road pieces read.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }
}
