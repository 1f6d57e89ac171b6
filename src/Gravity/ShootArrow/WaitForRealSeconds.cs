/*
 * Coroutine wait that ends after a span of real time, measured with Time.realtimeSinceStartup so
 * that Time.timeScale does not stretch it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gravity.ShootArrow {

public class WaitForRealSeconds : IEnumerator {
    float end;
    public object Current {
        get { return null; }
    }
    /// <summary>
    /// The end time is fixed here, so time before the first MoveNext counts toward it. Zero or
    /// negative seconds end on the first check.
    /// </summary>
    public WaitForRealSeconds(float seconds) {
        this.end = Time.realtimeSinceStartup + seconds;
    }
    public bool MoveNext() {
        return Time.realtimeSinceStartup < end;
    }
    public void Reset() { }
}

}
