/*
 * Turns an event object into a category name and a map of field texts, then passes both to
 * WBServiceProvider.SendEvent. An enum or string becomes the category itself and is sent with a
 * null map. Any other object uses its type name as the category and its public instance fields as
 * the map entries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Gravity;
using Gravity.Platform.Android;

public class VIAnalyticsProvider : IAnalyticsProvider
{
    private bool enableDebug;
    private WBServiceProvider serviceProvider;
    public bool EnableDebug
    {
        get;
        set;
    }

    public VIAnalyticsProvider()
    {
        serviceProvider = WBServiceProvider.Instance;
    }

    public void SendEvent(object obj)
    {
        if (EnableDebug)
        {
            Debug.LogFormat("SendUnityEvent. event={0}", obj.ToJson());
        }

        Type type = obj.GetType();

        Dictionary<string, string> dic = null;
        string category = null;

        if (type.IsEnum || type == typeof(string))
        {
            category = obj.ToString();
        }
        else
        {
            // For example, a class with a public int field score set to 5 gives its type name,
            // without namespace, as the category and a map holding score mapped to "5".
            category = type.Name;

            dic = new Dictionary<string, string>();

            // Only public instance fields are sent, not properties. A null field value is sent
            // as an empty string.
            FieldInfo[] fis = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (var fi in fis)
            {
                Type ft = fi.FieldType;

                string fieldName = fi.Name;
                string fieldStr = Convert.ToString(fi.GetValue(obj));

                if (ft.IsEnum)
                {
                    fieldStr = fieldStr.ToString();
                }
                dic.Add(fieldName, fieldStr);
            }
        }

        serviceProvider.SendEvent(category, dic);
    }

    /// <summary>
    /// Empty body: standard events routed here are dropped.
    /// </summary>
    public void SendStandardEvent(object obj)
    {
    }
}
