using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gravity
{
    /// <summary>
    /// Runs delayed tasks on the engine's coroutines. A task is an IEnumerator made by
    /// CreateScheduledAction; StartTask runs it and StopTask cancels it before its action runs.
    /// </summary>
    public class TimeService : MonoBehaviour
    {
        static TimeService instance;

        /// <summary>
        /// Found in the scene, or made on its own object when there is none, so callers never get
        /// null.
        /// </summary>
        public static TimeService Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType(typeof(TimeService)) as TimeService;
                    if (!instance)
                    {
                        GameObject go = new GameObject("TimeService");
                        DontDestroyOnLoad(go);
                        instance = go.AddComponent<TimeService>();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// The running coroutine of each started task, for StopTask.
        /// </summary>
        private readonly Dictionary<IEnumerator, Coroutine> tasks = new Dictionary<IEnumerator, Coroutine>();

        void OnDisable()
        {
            instance = null;
            tasks.Clear();
        }

        /// <summary>
        /// Waits delay in real seconds, so a paused time scale does not hold it back, then runs
        /// action.
        /// </summary>
        public IEnumerator CreateScheduledAction(Action action, TimeSpan delay)
        {
            yield return new WaitForSecondsRealtime((float)delay.TotalSeconds);
            action();
        }

        public void StartTask(IEnumerator task)
        {
            tasks[task] = StartCoroutine(task);
        }

        public void StopTask(IEnumerator task)
        {
            Coroutine coroutine;
            if (tasks.TryGetValue(task, out coroutine))
            {
                StopCoroutine(coroutine);
                tasks.Remove(task);
            }
        }
    }
}
