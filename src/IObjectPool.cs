/*
 * Pool contract: pooled objects know their pool and initialize per instance.
 */
using UnityEngine;

public interface IPooledObject
{
    IObjectPool Pool { get; set; }

    void InitInstance();    
}

public interface IObjectPool
{
    void SetFreeObject(GameObject instance);

    GameObject GetFreeObject(GameObject instance);
}
