using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the HUD targets that reward icons fly to, the parent the flying icons go under, and the
/// sound each target plays when an icon arrives.
/// </summary>
public class UIItemFlyManager : MonoBehaviour
{
    public enum TargetType
    {
        GoldReward,
    }

    [Serializable]
    public class FlyTarget
    {
        public TargetType type;
        public Transform target;
        [AudioName]
        public string flyDoneAudio;
    }

    public List<FlyTarget> targets = new List<FlyTarget>();

    public Transform flyItemParent;

    /// <summary>
    /// The longest an icon takes to reach its target.
    /// </summary>
    public float maxFlyDuration = 1f;

    private static UIItemFlyManager instance;

    public static UIItemFlyManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(UIItemFlyManager)) as UIItemFlyManager;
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

    /// <summary>
    /// Null when no target of that type is set. No target is a power-up, so the item name does
    /// not narrow the search.
    /// </summary>
    public Transform GetTarget(TargetType type, string powerUpItemName)
    {
        var flyTarget = targets.Find(t => t.type == type);
        return flyTarget == null ? null : flyTarget.target;
    }

    public void PlayFlyDoneAudio(TargetType type)
    {
        var flyTarget = targets.Find(t => t.type == type);
        if (flyTarget != null && GameAudioManager.Instance)
        {
            GameAudioManager.Instance.PlaySingleAudio(flyTarget.flyDoneAudio);
        }
    }
}
