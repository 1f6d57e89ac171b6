// Stand-in for EasyButtons.ButtonAttribute: marks a method that the editor shows as an
// inspector button (the host offers such methods through its `button` command).
using System;

namespace EasyButtons
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ButtonAttribute : Attribute
    {
    }
}
