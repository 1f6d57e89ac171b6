/*
 * Tags audio by context; Common (3) is InGameAudio | MainMenuAudio combined.
 */
using System;
using UnityEngine;

[Flags]
public enum AudioUsage
{
    InGameAudio = 1,
    MainMenuAudio = 2,
    Common = 3
}
