/*
 * Provides scene-wide access to groundRoadParent. Awake registers the instance, OnDisable clears
 * it, and Instance falls back to a scene search.
 */
using UnityEngine;
using LantaNix;

public class MySingletonManager : MonoBehaviour
{
    private static MySingletonManager instance;
    public Transform groundRoadParent;
    public static MySingletonManager Instance
    {
        get
        {
            // Destroyed objects also compare as false here.
            if (instance == false)
            {
                instance = FindObjectOfType(typeof(MySingletonManager)) as MySingletonManager;
                if (instance == false)
                {
                    Debug.Log("Can not find MySingletonManager instance");
                }
            }

            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDisable()
    {
        instance = null;
    }
}
