using System;

namespace Gravity.DataBinding
{
    /// <summary>
    /// Marks a component that binds a data context path to a member of its own or of a sibling
    /// component. It carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class BinderAttribute : Attribute
    {
    }
}
