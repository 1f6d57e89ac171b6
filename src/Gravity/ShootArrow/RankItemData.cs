/*
 * Describes one ranking row: icon, name, rank, gold and whether it is the local player, synced as
 * a delta message. Property setters go through SetProperty at positions 0 to 4 and raise
 * PropertyChanged. The field constructor writes the backing fields directly instead. Serialize
 * sends the mask byte and the marked fields and then clears the mask. Deserialize applies only the
 * fields flagged in the incoming mask.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class RankItemData : MarkableObject, IMessage, INotifyPropertyChanged {
        private string icon;

        private string name;

        private int rank;

        private int gold;

        private bool isLocalPlayer;

        public event Action<object, string> PropertyChanged;

        /// <summary>
        /// The parameterless form leaves every field at its default: null strings, zero ints and
        /// false.
        /// </summary>
        public RankItemData() {
        }

        /// <summary>
        /// Assigns the backing fields directly, bypassing the setters. No PropertyChanged event
        /// fires, and SetProperty is not called for these values.
        /// </summary>
        public RankItemData(string _icon, string _name, int _rank, int _gold, bool _isLocalPlayer) {
            icon = _icon;
            name = _name;
            rank = _rank;
            gold = _gold;
            isLocalPlayer = _isLocalPlayer;
        }

        public string Icon {
            get { return icon; }
            set {
                this.SetProperty(ref icon, value, 0);
                NotifyPropertyChanged("Icon");
            }
        }

        public string Name {
            get { return name; }
            set {
                this.SetProperty(ref name, value, 1);
                NotifyPropertyChanged("Name");
            }
        }

        public int Rank {
            get { return rank; }
            set {
                this.SetProperty(ref rank, value, 2);
                NotifyPropertyChanged("Rank");
            }
        }

        public int Gold {
            get { return gold; }
            set {
                this.SetProperty(ref gold, value, 3);
                NotifyPropertyChanged("Gold");
            }
        }

        public bool IsLocalPlayer {
            get { return isLocalPlayer; }
            set {
                this.SetProperty(ref isLocalPlayer, value, 4);
                NotifyPropertyChanged("IsLocalPlayer");
            }
        }

        /// <summary>
        /// Example: setting Rank and Gold after construction gives mask 12, so the buffer holds the
        /// byte 12 and then two Int32s.
        /// </summary>
        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            if ((dirtyFlags & 1) != 0) buffer.Write(Icon);
            if ((dirtyFlags & 2) != 0) buffer.Write(Name);
            if ((dirtyFlags & 4) != 0) buffer.Write(Rank);
            if ((dirtyFlags & 8) != 0) buffer.Write(Gold);
            if ((dirtyFlags & 16) != 0) buffer.Write(IsLocalPlayer);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            if ((mask & 1) != 0) Icon = buffer.ReadString();
            if ((mask & 2) != 0) Name = buffer.ReadString();
            if ((mask & 4) != 0) Rank = buffer.ReadInt32();
            if ((mask & 8) != 0) Gold = buffer.ReadInt32();
            // IsLocalPlayer uses bit 16, the highest bit this message uses, and it is read last to
            // match the write order.
            if ((mask & 16) != 0) IsLocalPlayer = buffer.ReadBoolean();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
