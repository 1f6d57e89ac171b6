using UnityEngine;

namespace Gravity.DataBinding
{
    /// <summary>
    /// A collection view that flies from where it is to a target position. FlyDown turns true on
    /// arrival and false again at the next DoFly. The GameObject also carries the IDataContext
    /// the collection binding sets.
    /// </summary>
    [AddComponentMenu("Gravity/DataBinding/Collection Fly Item")]
    public class CollectionFlyItem : MonoBehaviour
    {
        /// <summary>
        /// Seconds a flight takes, whatever the distance.
        /// </summary>
        public float duration = 0.5f;

        Vector3 startPosition;
        Vector3 targetPosition;
        float elapsed;
        bool flying;
        bool flyDown;

        public bool FlyDown
        {
            get { return flyDown; }
        }

        public void DoFly(Vector3 targetWorldPos)
        {
            startPosition = transform.position;
            targetPosition = targetWorldPos;
            elapsed = 0f;
            flying = true;
            flyDown = false;
            if (duration <= 0f)
            {
                Arrive();
            }
        }

        void Update()
        {
            if (!flying)
            {
                return;
            }
            elapsed += Time.deltaTime;
            if (elapsed >= duration)
            {
                Arrive();
                return;
            }
            transform.position = startPosition + (targetPosition - startPosition) * (elapsed / duration);
        }

        void Arrive()
        {
            transform.position = targetPosition;
            flying = false;
            flyDown = true;
        }
    }
}
