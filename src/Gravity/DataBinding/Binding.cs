using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Gravity.DataBinding
{
    /// <summary>
    /// Binds a path on the source to a member of the target. The path is read by reflection, one
    /// dotted part at a time, and every object along it that raises PropertyChanged is followed,
    /// so the target is written again whenever a part of the path changes. The target member is
    /// found by name (property or field, matched as text).
    /// </summary>
    public class Binding : IBinding
    {
        [Flags]
        public enum ControlFlags
        {
            None = 0,
            /// <summary>
            /// Unbind writes the default value of the target member (null for references), so the
            /// target does not keep using a value of the source it left.
            /// </summary>
            ResetTargetValue = 1,
        }

        const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        readonly string path;
        readonly string[] parts;
        readonly object target;
        readonly string propertyName;
        readonly MemberInfo targetMember;

        /// <summary>
        /// nodes[0] is the source and nodes[i + 1] the value of parts[i] read on nodes[i]; the last
        /// node is the bound value.
        /// </summary>
        readonly object[] nodes;
        readonly Action<object, string>[] handlers;
        bool isBound;
        bool updatingSource;

        public Binding(string path, object target, string propertyName)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            this.path = path ?? string.Empty;
            this.target = target;
            this.propertyName = propertyName;
            // An empty path binds the source itself.
            parts = this.path.Length == 0 ? new string[0] : this.path.Split('.');
            nodes = new object[parts.Length + 1];
            handlers = new Action<object, string>[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                int level = i;
                handlers[i] = (sender, name) => OnPropertyChanged(level, name);
            }

            targetMember = FindMember(target.GetType(), propertyName);
            if (targetMember == null)
            {
                Debug.LogErrorFormat("Binding target {0} has no member {1}", target, propertyName);
            }
        }

        public ControlFlags Flags { get; set; }

        public bool IsBound
        {
            get { return isBound; }
        }

        public void Bind(object source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (isBound)
            {
                Unbind();
            }
            nodes[0] = source;
            isBound = true;
            Refresh(0);
        }

        public void Unbind()
        {
            if (!isBound)
            {
                return;
            }
            Detach(0);
            Array.Clear(nodes, 0, nodes.Length);
            isBound = false;
            if ((Flags & ControlFlags.ResetTargetValue) != 0)
            {
                WriteTarget(null);
            }
        }

        /// <summary>
        /// Reads the whole path again and writes the value to the target.
        /// </summary>
        public void UpdateTarget()
        {
            if (isBound)
            {
                Refresh(0);
            }
        }

        /// <summary>
        /// Copies the target member's current value to the last part of the path. The change this
        /// raises on the source is not written back to the target.
        /// </summary>
        public void UpdateSource()
        {
            if (!isBound || targetMember == null)
            {
                return;
            }
            if (parts.Length == 0)
            {
                Debug.LogErrorFormat("Binding to {0}.{1} has no source member to update", target, propertyName);
                return;
            }
            var owner = nodes[parts.Length - 1];
            if (owner == null)
            {
                return;
            }
            var member = FindMember(owner.GetType(), parts[parts.Length - 1]);
            if (member == null || !CanWrite(member))
            {
                Debug.LogErrorFormat("Binding path {0}: {1} has no writable member {2}", path, owner, parts[parts.Length - 1]);
                return;
            }
            if (!CanRead(targetMember))
            {
                Debug.LogErrorFormat("Binding target {0}.{1} cannot be read", target, propertyName);
                return;
            }
            var value = ConvertValue(GetValue(targetMember, target), MemberType(member));
            updatingSource = true;
            try
            {
                SetValue(member, owner, value);
            }
            finally
            {
                updatingSource = false;
            }
            nodes[parts.Length] = value;
        }

        void OnPropertyChanged(int level, string name)
        {
            if (updatingSource)
            {
                return;
            }
            // A null or empty name means every property of that object changed.
            if (string.IsNullOrEmpty(name) || name == parts[level])
            {
                Refresh(level);
            }
        }

        /// <summary>
        /// Reads the path again from nodes[level] on, follows the objects found, and writes the
        /// value to the target.
        /// </summary>
        void Refresh(int level)
        {
            Detach(level);
            for (int i = level; i < parts.Length; i++)
            {
                var owner = nodes[i];
                var notifier = owner as INotifyPropertyChanged;
                if (notifier != null)
                {
                    notifier.PropertyChanged += handlers[i];
                }
                nodes[i + 1] = owner == null ? null : ReadPart(owner, i);
            }
            WriteTarget(nodes[parts.Length]);
        }

        /// <summary>
        /// Stops following the objects from nodes[level] on.
        /// </summary>
        void Detach(int level)
        {
            for (int i = level; i < parts.Length; i++)
            {
                var notifier = nodes[i] as INotifyPropertyChanged;
                if (notifier != null)
                {
                    notifier.PropertyChanged -= handlers[i];
                }
            }
        }

        object ReadPart(object owner, int index)
        {
            var member = FindMember(owner.GetType(), parts[index]);
            if (member == null || !CanRead(member))
            {
                Debug.LogWarningFormat("Binding path {0}: {1} has no readable member {2}", path, owner, parts[index]);
                return null;
            }
            return GetValue(member, owner);
        }

        void WriteTarget(object value)
        {
            if (targetMember == null)
            {
                return;
            }
            SetValue(targetMember, target, ConvertValue(value, MemberType(targetMember)));
        }

        /// <summary>
        /// The most derived declaration wins, so a member hiding an inherited one is found without
        /// ambiguity.
        /// </summary>
        static MemberInfo FindMember(Type type, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var property in t.GetProperties(MemberFlags))
                {
                    if (property.Name == name && property.GetIndexParameters().Length == 0)
                    {
                        return property;
                    }
                }
                var field = t.GetField(name, MemberFlags);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        static bool CanRead(MemberInfo member)
        {
            var property = member as PropertyInfo;
            return property == null || property.GetGetMethod(true) != null;
        }

        static bool CanWrite(MemberInfo member)
        {
            var property = member as PropertyInfo;
            return property == null ? !((FieldInfo)member).IsInitOnly : property.GetSetMethod(true) != null;
        }

        static Type MemberType(MemberInfo member)
        {
            var property = member as PropertyInfo;
            return property != null ? property.PropertyType : ((FieldInfo)member).FieldType;
        }

        static object GetValue(MemberInfo member, object owner)
        {
            var property = member as PropertyInfo;
            return property != null ? property.GetValue(owner, null) : ((FieldInfo)member).GetValue(owner);
        }

        static void SetValue(MemberInfo member, object owner, object value)
        {
            var property = member as PropertyInfo;
            if (property != null)
            {
                if (property.GetSetMethod(true) == null)
                {
                    Debug.LogErrorFormat("Binding target {0}.{1} cannot be written", owner, member.Name);
                    return;
                }
                property.SetValue(owner, value, null);
            }
            else
            {
                ((FieldInfo)member).SetValue(owner, value);
            }
        }

        /// <summary>
        /// Values pass unchanged when the member's type accepts them. A null becomes the type's
        /// default, and one primitive type is converted to another (an int bound to a float).
        /// </summary>
        static object ConvertValue(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            return value;
        }
    }
}
