/*
 * Wraps a gacha box slot's index, item ID and unlock date as a network message that carries only
 * the fields that changed. Each setter passes its value and a position (0 to 2) to SetProperty,
 * then raises PropertyChanged. Serialize writes a one-byte mask taken from dirtyFlags, then writes
 * each field whose bit is set, then clears the flags. Deserialize reads that mask and assigns only
 * the flagged fields, in the same order, through the same setters.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class BattleGachaBoxItem : MarkableObject, IMessage, INotifyPropertyChanged {
        private int index;

        private string itemID;

        private DateTime unlockDate;

        public event Action<object, string> PropertyChanged;

        public int Index {
            get { return index; }
            set {
                // The position argument pairs with a bit that Serialize tests, with position n
                // giving mask 1 << n: 0 gives 1, 1 gives 2, 2 gives 4.
                this.SetProperty(ref index, value, 0);
                NotifyPropertyChanged("Index");
            }
        }

        public string ItemID {
            get { return itemID; }
            set {
                this.SetProperty(ref itemID, value, 1);
                NotifyPropertyChanged("ItemID");
            }
        }

        public DateTime UnlockDate {
            get { return unlockDate; }
            set {
                this.SetProperty(ref unlockDate, value, 2);
                NotifyPropertyChanged("UnlockDate");
            }
        }

        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            if ((dirtyFlags & 1) != 0) buffer.Write(Index);
            if ((dirtyFlags & 2) != 0) buffer.Write(ItemID);
            // A DateTime has no plain NetBuffer write here, so it goes through NetBufferExtension;
            // Deserialize must read it back with the matching ReadDateTime.
            if ((dirtyFlags & 4) != 0) NetBufferExtension.Write(buffer, UnlockDate);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            if ((mask & 1) != 0) Index = buffer.ReadInt32();
            if ((mask & 2) != 0) ItemID = buffer.ReadString();
            if ((mask & 4) != 0) UnlockDate = NetBufferExtension.ReadDateTime(buffer);
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
