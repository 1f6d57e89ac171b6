using System.Collections.Generic;

namespace Gravity
{
    /// <summary>
    /// Base of the delta messages. Each property owns one bit of dirtyFlags; SetProperty sets that
    /// bit when the value changes, and the message's Serialize writes the flagged fields and clears
    /// the flags.
    /// </summary>
    public abstract class MarkableObject : IMarkable
    {
        /// <summary>
        /// Bit n (1 &lt;&lt; n) marks the property whose SetProperty index is n.
        /// </summary>
        protected int dirtyFlags;

        /// <summary>
        /// Implemented explicitly, so whole-object JSON writers do not send the flags as data.
        /// </summary>
        int IMarkable.DirtyFlags
        {
            get { return this.dirtyFlags; }
            set { this.dirtyFlags = value; }
        }

        /// <summary>
        /// Stores the value and marks bit 1 &lt;&lt; index, but only when the value differs from the
        /// stored one; an equal value leaves the field and the flags untouched.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, int index)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            this.dirtyFlags |= 1 << index;
            return true;
        }
    }
}
