/*
 * Button enablement relative to play mode, plus combinable Before/After spacing flags (3 = both).
 */
using System;

namespace EasyButtons
{
    public enum ButtonMode
    {
        AlwaysEnabled,
        EnabledInPlayMode,
        DisabledInPlayMode,
    }

    [Flags]
    public enum ButtonSpacing
    {
        None = 0,
        Before = 1,
        After = 2,
    }
}
