/*
 * Drives one pooled car along a list of world waypoints and returns it to the view pool at the
 * end. Build shows one random model under carGroup, puts the car on the first waypoint facing the
 * second, and starts a linear DOTween path. The car turns toward the next waypoint each time it
 * passes one. On completion, DeActive kills the tween and the object is released under its CarType
 * name. The list needs at least two waypoints.
 */
using Gravity.DataBinding;
using Gravity.ShootArrow;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

namespace LantaNix
{
    public class CarObstacleItem : AObsatalItem
    {
        public CarType type;

        [SerializeField]
        private Transform carGroup;

        private Tweener tweener;

        private Rigidbody rigidbody;

        public override void Build(List<Vector3> wps, float speed)
        {
            rigidbody = transform.GetComponent<Rigidbody>();
            int count = carGroup.childCount;
            foreach (Transform item in carGroup)
            {
                item.gameObject.SetActive(false);
            }
            // Random.Range with ints excludes the upper bound, so any child index from 0 to count
            // - 1 can be picked.
            carGroup.GetChild(UnityEngine.Random.Range(0, count)).gameObject.SetActive(true);
            transform.position = wps[0];
            transform.LookAt(wps[1]);
            rigidbody.isKinematic = false;
            float distance = 0;
            for (int i = 0; i < wps.Count - 1; i++)
            {
                distance += Vector3.Distance(wps[i], wps[i + 1]);
            }
            // The duration is the path length divided by speed, which keeps the speed constant:
            // legs of 30 and 40 at speed 10 give 7 seconds.
            tweener = transform.DOPath(wps.ToArray(), distance / speed, PathType.Linear, PathMode.Full3D, 2, Color.red)
                .SetEase(Ease.Linear)
                .OnWaypointChange(waypointIndex =>
                {
                    if (waypointIndex < wps.Count - 1)
                    {
                        transform.LookAt(wps[waypointIndex + 1]);
                    }
                })
                .OnComplete(() =>
                {
                    DeActive();
                    ViewPoolManager.Instance.RelaseViewItem(type.ToString(), gameObject);
                    rigidbody.isKinematic = true;
                });
        }



        protected override void Active()
        {

        }

        protected override void DeActive()
        {
            // Also called when it is destroyed, after its run may have ended already.
            if (tweener == null) return;
            tweener.Pause();
            tweener.Kill();
            tweener = null;
        }
    }
}
