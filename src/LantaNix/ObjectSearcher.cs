using UnityEngine;

/// <summary>
/// Sphere 检测场景中所有具有碰撞器的物体
/// Box 检测场景中所有具有碰撞器的物体 半径，最长取值
/// Point 检测场景中所有具有碰撞器的物体
/// </summary>
namespace LantaNix
{
    /// <summary>
    /// Thin wrappers over Physics queries. layerMask is a bitmask of layers, not a layer index.
    /// </summary>
    public static class ObjectSearcher
    {
        public enum Form
        {
            Sphere,
            Box,
            Point
        }

        /// <summary>
        /// 函数重载，在场景上获取对象
        /// </summary>
        /// <param name="form"></param>
        /// <param name="center"></param>
        /// <param name="halfExtents"></param>
        /// <param name="layerMask"></param>
        /// <returns></returns>
        public static Collider[] GetObject(Form form, Vector3 center, Vector3 halfExtents, int layerMask)
        {
            // Sphere uses only halfExtents.x as its radius. Point and any other form return null
            // rather than an empty array.
            switch (form)
            {
                case Form.Sphere:
                    return OverlapSphere(center, halfExtents.x, layerMask);
                case Form.Box:
                    return OverlapBox(center, halfExtents, layerMask);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 以球形范围检测物体
        /// </summary>
        /// <param name="center"></param>
        /// <param name="radius"></param>
        /// <param name="layerMask"></param>
        /// <returns></returns>
        static Collider[] OverlapSphere(Vector3 center, float radius, int layerMask)
        {
            return Physics.OverlapSphere(center, radius, layerMask);
        }

        /// <summary>
        /// 以立方体范围检测物体
        /// </summary>
        /// <param name="center"></param>
        /// <param name="halfExtents"></param>
        /// <param name="layerMask"></param>
        /// <returns></returns>
        static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, int layerMask)
        {
            // The box is axis-aligned and does not follow any object's rotation.
            return Physics.OverlapBox(center, halfExtents, Quaternion.identity, layerMask);
        }


        /// <summary>
        /// 是否有检测对象
        /// </summary>
        /// <param name="center">中心点</param>
        /// <param name="direction">射线方向指向</param>
        /// <param name="distance">射线长度</param>
        /// <param name="layerMask">层值</param>
        /// <returns></returns>
        public static bool HasObject(Vector3 center, Vector3 direction, float distance, int layerMask)
        {
            // True if any collider on the mask lies along the ray within distance.
            return Physics.Raycast(center, direction, distance, layerMask);
        }


        /// <summary>
        /// 射线检测命中对象
        /// </summary>
        /// <param name="form"></param>
        /// <param name="origin"></param>
        /// <param name="halfExtents"></param>
        /// <param name="direction"></param>
        /// <param name="distance"></param>
        /// <param name="layerMask"></param>
        /// <returns></returns>
        public static Transform RaycastHit(Form form, Vector3 origin, Vector3 halfExtents, Vector3 direction, float distance, int layerMask)
        {
            Ray ray = new Ray(origin, direction);
            RaycastHit info;
            // Only Sphere does a sweep. Every other form falls back to a plain ray, so halfExtents
            // is ignored for them. The result is the hit collider's transform.
            switch (form)
            {
                case Form.Sphere:
                    if (Physics.SphereCast(ray, halfExtents.x, out info, distance, layerMask))
                    {
                        return info.collider.transform;
                    }
                    break;
                default:
                    if (Physics.Raycast(ray, out info, distance, layerMask))
                    {
                        return info.collider.transform;
                    }
                    break;
            }
            // Returns null when nothing is hit.
            return null;
        }


        public static bool HasObjectInBox(Vector3 origin, Vector3 halfExtents, Vector3 direction, float distance, int layerMask)
        {
            // A box sweep with no rotation. Colliders that already overlap the box at origin are
            // not reported.
            return Physics.BoxCast(origin, halfExtents, direction, Quaternion.identity, distance, layerMask);
        }
    }

}
