/*
 * Describes one owned equipment entry: item ID, a new-item flag, a count, a level and an equip
 * type. Every setter stores its value through SetProperty at positions 0 to 4 and then notifies
 * listeners by property name, even when the value is unchanged. Serialize emits the dirty mask and
 * the marked fields in declaration order and resets the mask. Deserialize mirrors that order and
 * updates only the fields whose bits arrived set.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class Equipment : MarkableObject, IMessage, INotifyPropertyChanged {
        
        private string itemID;

        private bool isNewFlag;
        private int num;
        private int level;
        private Enum_EquipType type;

        public event Action<object, string> PropertyChanged;

        public string ItemID {
            get { return itemID; }
            set {
                this.SetProperty(ref itemID, value, 0);
                NotifyPropertyChanged("ItemID");
            }
        }

        public bool IsNewFlag {
            get { return isNewFlag; }
            set {
                this.SetProperty(ref isNewFlag, value, 1);
                NotifyPropertyChanged("IsNewFlag");
            }
        }

        public int Num {
            get { return num; }
            set {
                this.SetProperty(ref num, value, 2);
                NotifyPropertyChanged("Num");
            }
        }

        public int Level {
            get { return level; }
            set {
                this.SetProperty(ref level, value, 3);
                NotifyPropertyChanged("Level");
            }
        }

        public Enum_EquipType Type {
            get { return type; }
            set {
                // Position 4 pairs with mask bit 16, which is the value Serialize and Deserialize
                // test for Type.
                this.SetProperty(ref type, value, 4);
                NotifyPropertyChanged("Type");
            }
        }

        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            if ((dirtyFlags & 1) != 0) buffer.Write(ItemID);
            if ((dirtyFlags & 2) != 0) buffer.Write(IsNewFlag);
            if ((dirtyFlags & 4) != 0) buffer.Write(Num);
            if ((dirtyFlags & 8) != 0) buffer.Write(Level);
            // The enum goes over the wire as an Int32 and is cast back on read, so both ends must
            // number Enum_EquipType the same way.
            if ((dirtyFlags & 16) != 0) buffer.Write((int)Type);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            if ((mask & 1) != 0) ItemID = buffer.ReadString();
            // The reads must follow the exact write order, because the buffer holds only values
            // with no field tags. A mask of 5 means ItemID and then Num, with IsNewFlag skipped.
            if ((mask & 2) != 0) IsNewFlag = buffer.ReadBoolean();
            if ((mask & 4) != 0) Num = buffer.ReadInt32();
            if ((mask & 8) != 0) Level = buffer.ReadInt32();
            if ((mask & 16) != 0) Type = (Enum_EquipType)buffer.ReadInt32();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            // Copying the event to a local before the null check keeps the call from failing if
            // the last handler is removed between the check and the call.
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
