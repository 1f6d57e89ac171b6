/*
 * Holds a player's equipped bow, arrow, gun sight, sight bead and skin as item strings in a delta
 * message. Each setter stores through SetProperty at positions 0 to 4 and raises PropertyChanged.
 * Serialize writes one mask byte, then each marked string in declaration order, and clears the
 * mask. Deserialize reads the mask and assigns only the marked slots through the setters.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class PlayerEquipment : MarkableObject, IMessage, INotifyPropertyChanged {
        private string bow;
        private string arrow;
        private string gunSight;
        private string sightBead;
        private string skin;

        public event Action<object, string> PropertyChanged;

        public string Bow {
            get { return bow; }
            set {
                this.SetProperty(ref bow, value, 0);
                NotifyPropertyChanged("Bow");
            }
        }

        public string Arrow {
            get { return arrow; }
            set {
                this.SetProperty(ref arrow, value, 1);
                NotifyPropertyChanged("Arrow");
            }
        }

        public string GunSight {
            get { return gunSight; }
            set {
                this.SetProperty(ref gunSight, value, 2);
                NotifyPropertyChanged("GunSight");
            }
        }

        public string SightBead {
            get { return sightBead; }
            set {
                this.SetProperty(ref sightBead, value, 3);
                NotifyPropertyChanged("SightBead");
            }
        }

        public string Skin {
            get { return skin; }
            set {
                this.SetProperty(ref skin, value, 4);
                NotifyPropertyChanged("Skin");
            }
        }

        public void Serialize(NetBuffer buffer) {
            // The mask uses bits 1, 2, 4, 8 and 16 for the five slots. Changing only Arrow and
            // Skin gives 18, followed by two strings.
            buffer.Write((byte)dirtyFlags);
            if ((dirtyFlags & 1) != 0) buffer.Write(Bow);
            if ((dirtyFlags & 2) != 0) buffer.Write(Arrow);
            if ((dirtyFlags & 4) != 0) buffer.Write(GunSight);
            if ((dirtyFlags & 8) != 0) buffer.Write(SightBead);
            if ((dirtyFlags & 16) != 0) buffer.Write(Skin);
            // The flags are reset only after every marked field is written, so changes made during
            // this call are not lost between the write and the reset.
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            // Each ReadString consumes the next string in the buffer, so skipping a read or
            // reordering would shift every later slot.
            if ((mask & 1) != 0) Bow = buffer.ReadString();
            if ((mask & 2) != 0) Arrow = buffer.ReadString();
            if ((mask & 4) != 0) GunSight = buffer.ReadString();
            if ((mask & 8) != 0) SightBead = buffer.ReadString();
            if ((mask & 16) != 0) Skin = buffer.ReadString();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
