/*
 * Binds a rarity ID to an integer weight and syncs it as a delta message. Setters store through
 * SetProperty at positions 0 and 1 and announce the change. Serialize sends a mask byte, then the
 * string and/or the int, then clears the mask. Deserialize restores only what the mask lists.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class GachaWeightItem : MarkableObject, IMessage, INotifyPropertyChanged {

        private string rarityID;

        private int weight;

        public event Action<object, string> PropertyChanged;

        public string RarityID {
            get { return rarityID; }
            set {
                this.SetProperty(ref rarityID, value, 0);
                NotifyPropertyChanged("RarityID");
            }
        }

        public int Weight {
            get { return weight; }
            set {
                this.SetProperty(ref weight, value, 1);
                NotifyPropertyChanged("Weight");
            }
        }

        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            if ((dirtyFlags & 1) != 0) buffer.Write(RarityID);
            if ((dirtyFlags & 2) != 0) buffer.Write(Weight);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            if ((mask & 1) != 0) RarityID = buffer.ReadString();
            // Example: a received mask of 3 reads RarityID and then Weight. A mask of 2 reads only
            // the Int32 and keeps the old RarityID.
            if ((mask & 2) != 0) Weight = buffer.ReadInt32();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
