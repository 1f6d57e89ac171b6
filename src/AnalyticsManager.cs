/*
 * Routes analytics events from game code to a single provider chosen in Awake, either sending each
 * event at once or holding it for a later batch. SendEvent and SendStandardEvent reject null and
 * primitive-typed events, then pass the object to the provider. PostEvent keeps only the latest
 * event of each runtime type until SendAll. SendAll serializes each held event to JSON, sends it
 * only when that JSON differs from the last one recorded for its type, and then empties the held
 * set. The singleton is built on first access and forgotten when the component is disabled.
 */
using Gravity;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    private IAnalyticsProvider currentProvider;
    public AnalyticsProviderType providerType = AnalyticsProviderType.CalriTor;

    private Dictionary<Type, object> eventDictionary; 
    private Dictionary<Type, string> cachedDictionary;

    public bool enableDebug = false;

    static AnalyticsManager instance = null;
    public static AnalyticsManager Instance
    {
        get
        {
            // Unity's overloaded null test also treats a destroyed component as null, so a
            // destroyed or cleared instance is replaced by a new GameObject.
            if (!instance)
            {
                instance = CreateInstance();
            }
            return instance;
        }
    }

    static AnalyticsManager CreateInstance()
    {
        GameObject go = new GameObject("AnalyticsManager");
        // AddComponent runs Awake at once, so the provider is created with the default
        // providerType and with enableDebug false.
        return go.AddComponent<AnalyticsManager>();
    }

    void Awake()
    {
        CreateProvider();

        eventDictionary = new Dictionary<Type, object>();
        cachedDictionary = new Dictionary<Type, string>();
        DontDestroyOnLoad(gameObject);
    }

    void OnDisable()
    {
        instance = null;
    }
    
    private void CreateProvider()
    {
        currentProvider = new DummyAnalytisProvider();
        currentProvider.EnableDebug = enableDebug;

        // Any other provider type keeps the dummy provider, which discards every event.
        if (providerType == AnalyticsProviderType.CalriTor)
            currentProvider = new VIAnalyticsProvider();
        currentProvider.EnableDebug = enableDebug;
    }

    bool CheckEventType(Type type)
    {
        // Primitives such as int, bool or double are rejected; strings, enums, other structs and
        // class instances pass.
        if(type.IsPrimitive)
        {
            return false;
        }

        if(type.IsEnum||type == typeof(string))
        {
            return true;
        }

        if(type.IsValueType||type.IsClass)
        {
            return true;
        }
        return false;

    }

    public void PostEvent(object e)
    {
        if(e == null)
        {
            Debug.LogWarning("event is null");
            return;
        }

        Type type = e.GetType();

        // A second event of the same type posted before SendAll overwrites the first.
        eventDictionary[type] = e;
    }

    public void SendStandardEvent(object e)
    {
        if (e == null)
        {
            Debug.LogWarning("event is null");
            return;
        }

        // 確認型別
        Type type = e.GetType();

        if (!CheckEventType(type))
        {
            Debug.LogErrorFormat("Invalid event type {0}", type);
            return;
        }

        currentProvider.SendStandardEvent(e);
    }

    public void SendEvent(object e)
    {
        if (e == null)
        {
            Debug.LogWarning("event is null");
            return;
        }

        // 確認型別
        Type type = e.GetType();

        if (!CheckEventType(type))
        {
            Debug.LogErrorFormat("Invalid event type {0}", type);
            return;
        }

        currentProvider.SendEvent(e);
    }

    public void SendAll()
    {
        foreach (var pair in eventDictionary)
        {
            Type t = pair.Key;
            object e = pair.Value;

            string json = e.ToJson();
            bool changed = false;
            string lastJson;
            // cachedDictionary is never cleared, so an event whose JSON matches the last one seen
            // for its type is skipped even in a later SendAll call.
            if (!cachedDictionary.TryGetValue(t, out lastJson))
            {
                changed = true;
            }
            else
            {
                if (json != lastJson)
                {
                    changed = true;
                }
            }
            cachedDictionary[t] = json;
            if (changed == true)
            {
                SendEvent(e);
            }
        }
        // NOTE : 清空字典物件
        eventDictionary.Clear();
    }
}
