/*
 * Carries an item ID and a skin name as a delta message. Setters record each change through
 * SetProperty at positions 0 and 1 and raise PropertyChanged. Serialize sends a mask byte and then
 * only the marked strings, and Deserialize applies only the fields named in the received mask.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class CarShopUnlockItem : MarkableObject, IMessage, INotifyPropertyChanged {
        private string itemID;
        private string skin;

        public event Action<object, string> PropertyChanged;

        public string ItemID {
            get { return itemID; }
            set {
                this.SetProperty(ref itemID, value, 0);
                NotifyPropertyChanged("ItemID");
            }
        }

        public string Skin {
            get { return skin; }
            set {
                this.SetProperty(ref skin, value, 1);
                NotifyPropertyChanged("Skin");
            }
        }

        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            // Example: if only Skin was set since the last send, the mask is 2 and a single string
            // follows; the reader sees bit 1 clear and keeps its old ItemID.
            if ((dirtyFlags & 1) != 0) buffer.Write(ItemID);
            if ((dirtyFlags & 2) != 0) buffer.Write(Skin);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            if ((mask & 1) != 0) ItemID = buffer.ReadString();
            if ((mask & 2) != 0) Skin = buffer.ReadString();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
