/*
 * Tracks one chapter's ID, star count, unlock flag and new flag as a delta message. Setters record
 * values through SetProperty at positions 0 to 3 and raise PropertyChanged each time. Serialize
 * writes the one-byte mask and then the marked fields as Int32s and booleans in declaration order.
 * Deserialize consumes them in that same order, so the two methods must change together.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class LevelChapterState : MarkableObject, IMessage, INotifyPropertyChanged {
        private int levelChapterID;
        private int levelChapterStarNumber;
        private bool isUnlock;
        private bool isNew;

        public event Action<object, string> PropertyChanged;

        public int LevelChapterID {
            get { return levelChapterID; }
            set {
                this.SetProperty(ref levelChapterID, value, 0);
                NotifyPropertyChanged("LevelChapterID");
            }
        }

        public int LevelChapterStarNumber {
            get { return levelChapterStarNumber; }
            set {
                this.SetProperty(ref levelChapterStarNumber, value, 1);
                NotifyPropertyChanged("LevelChapterStarNumber");
            }
        }

        public bool IsUnlock {
            get { return isUnlock; }
            set {
                this.SetProperty(ref isUnlock, value, 2);
                NotifyPropertyChanged("IsUnlock");
            }
        }

        public bool IsNew {
            get { return isNew; }
            set {
                this.SetProperty(ref isNew, value, 3);
                NotifyPropertyChanged("IsNew");
            }
        }

        /// <summary>
        /// Example: after setting LevelChapterStarNumber and IsUnlock, dirtyFlags is 6, so the
        /// buffer holds the byte 6, an Int32 and a boolean, and the flags then return to 0.
        /// </summary>
        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            if ((dirtyFlags & 1) != 0) buffer.Write(LevelChapterID);
            if ((dirtyFlags & 2) != 0) buffer.Write(LevelChapterStarNumber);
            if ((dirtyFlags & 4) != 0) buffer.Write(IsUnlock);
            if ((dirtyFlags & 8) != 0) buffer.Write(IsNew);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            // Fields are assigned through the public setters, so applying a received message
            // raises PropertyChanged for each field it carries.
            byte mask = buffer.ReadByte();
            if ((mask & 1) != 0) LevelChapterID = buffer.ReadInt32();
            if ((mask & 2) != 0) LevelChapterStarNumber = buffer.ReadInt32();
            if ((mask & 4) != 0) IsUnlock = buffer.ReadBoolean();
            if ((mask & 8) != 0) IsNew = buffer.ReadBoolean();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            // Listeners receive this object and the property name as a plain string, which must
            // match the names passed by the setters.
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
