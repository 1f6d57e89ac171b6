/*
 * Declares audio clip names as string constants, each equal to its own identifier and each tagged
 * with an AudioNameAttribute marking it as in-game audio. The attribute derives from Unity's
 * PropertyAttribute, the base that property drawers key on, and may only be placed on fields, so
 * the usage of each name can be read from the field's metadata.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class AudioNameAttribute : PropertyAttribute
{
    public AudioUsage usage;

    public AudioNameAttribute(AudioUsage p_usage)
    {
        usage = p_usage;
    }

    /// <summary>
    /// Leaves usage at the enum's default (zero) value.
    /// </summary>
    public AudioNameAttribute()
    {
    }
}

public class AudioName
{
    /// <summary>
    /// The usage lives only in the attribute argument; the string value itself carries no usage
    /// information.
    /// </summary>
    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Button_01 = "Au_Button_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Car_01 = "Au_Car_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Car_02 = "Au_Car_02";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Crash_01 = "Au_Crash_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Finish_01 = "Au_Finish_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Mission_01 = "Au_Mission_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Mission_02 = "Au_Mission_02";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_scene_01 = "Au_scene_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Start_01 = "Au_Start_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Time_01 = "Au_Time_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Train_01 = "Au_Train_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Train_02 = "Au_Train_02";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string Au_Unlock_01 = "Au_Unlock_01";

    [AudioNameAttribute(AudioUsage.InGameAudio)]
    public const string FlyGold = "FlyGold";
}
