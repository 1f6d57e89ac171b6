/*
 * Describes one reward as an item type, an item ID and an amount, sent as a delta message. Setters
 * mark positions 0 to 2 through SetProperty and raise PropertyChanged. Serialize writes the mask
 * and then the marked fields, with the enum as an Int32, and clears the mask. Deserialize reads
 * each flagged field back in the same order.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class TargetRewardItem : MarkableObject, IMessage, INotifyPropertyChanged {
        private ItemType itemType;
        private string itemID;
        private int itemAmount;

        public event Action<object, string> PropertyChanged;

        public ItemType ItemType {
            get { return itemType; }
            set {
                this.SetProperty(ref itemType, value, 0);
                NotifyPropertyChanged("ItemType");
            }
        }

        public string ItemID {
            get { return itemID; }
            set {
                this.SetProperty(ref itemID, value, 1);
                NotifyPropertyChanged("ItemID");
            }
        }

        public int ItemAmount {
            get { return itemAmount; }
            set {
                this.SetProperty(ref itemAmount, value, 2);
                NotifyPropertyChanged("ItemAmount");
            }
        }

        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            // ItemType is written as its Int32 value and occupies bit 1 of the mask.
            if ((dirtyFlags & 1) != 0) buffer.Write((int)this.ItemType);
            if ((dirtyFlags & 2) != 0) buffer.Write(ItemID);
            if ((dirtyFlags & 4) != 0) buffer.Write(ItemAmount);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            // The property is qualified with this because the class also has a type named
            // ItemType. The cast reads the Int32 back as that enum.
            if ((mask & 1) != 0) this.ItemType = (ItemType)buffer.ReadInt32();
            if ((mask & 2) != 0) ItemID = buffer.ReadString();
            if ((mask & 4) != 0) ItemAmount = buffer.ReadInt32();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    } 
}
