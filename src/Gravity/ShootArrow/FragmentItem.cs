/*
 * Holds a fragment stack as an instance ID, item ID, count and new flag, synced as a delta
 * message. Setters feed SetProperty with positions 0 to 3 and raise PropertyChanged. Serialize
 * writes the dirty mask, then only the marked fields, and then zeroes the mask. Deserialize
 * replays the same order against the received mask.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class FragmentItem : MarkableObject, IMessage, INotifyPropertyChanged {  
        private int instanceID;
        private string itemID;
        private int number;
        private bool isNew;       

        public event Action<object, string> PropertyChanged;

        public int InstanceID {
            get { return instanceID; }
            set {
                this.SetProperty(ref instanceID, value, 0);
                NotifyPropertyChanged("InstanceID");
            }
        }

        public string ItemID {
            get { return itemID; }
            set {
                this.SetProperty(ref itemID, value, 1);
                NotifyPropertyChanged("ItemID");
            }
        }

        public int Number {
            get { return number; }
            set {
                this.SetProperty(ref number, value, 2);
                NotifyPropertyChanged("Number");
            }
        }

        public bool IsNew {
            get { return isNew; }
            set {
                this.SetProperty(ref isNew, value, 3);
                NotifyPropertyChanged("IsNew");
            }
        }

        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            if ((dirtyFlags & 1) != 0) buffer.Write(InstanceID);
            if ((dirtyFlags & 2) != 0) buffer.Write(ItemID);
            if ((dirtyFlags & 4) != 0) buffer.Write(Number);
            if ((dirtyFlags & 8) != 0) buffer.Write(IsNew);
            // Clearing the flags after writing means the next Serialize sends only changes made
            // after this one. A second call with no sets in between writes just a zero mask byte.
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            // Absent bits leave fields untouched. Example: mask 12 reads Number then IsNew, and
            // InstanceID and ItemID keep their current values.
            if ((mask & 1) != 0) InstanceID = buffer.ReadInt32();
            if ((mask & 2) != 0) ItemID = buffer.ReadString();
            if ((mask & 4) != 0) Number = buffer.ReadInt32();
            if ((mask & 8) != 0) IsNew = buffer.ReadBoolean();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
