/*
 * Records a session type with its score and shot count, synced as a delta message. Setters use
 * positions 0 to 2, so the mask bits are 1 for Type, 2 for Score and 4 for ShooteCount. Serialize
 * writes the mask and then the marked values and resets the flags. Deserialize reads back only
 * those values.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class LocalPlayerShooteItem : MarkableObject, IMessage, INotifyPropertyChanged {
        private SessionType type;
        private int score;
        private int shooteCount;

        public event Action<object, string> PropertyChanged;

        public SessionType Type {
            get { return type; }
            set {
                this.SetProperty(ref type, value, 0);
                NotifyPropertyChanged("Type");
            }
        }

        public int Score {
            get { return score; }
            set {
                this.SetProperty(ref score, value, 1);
                NotifyPropertyChanged("Score");
            }
        }

        public int ShooteCount {
            get { return shooteCount; }
            set {
                this.SetProperty(ref shooteCount, value, 2);
                NotifyPropertyChanged("ShooteCount");
            }
        }

        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            // SessionType is written as an Int32; the reader casts it back, so enum numbering must
            // match on both sides.
            if ((dirtyFlags & 1) != 0) buffer.Write((int)Type);
            if ((dirtyFlags & 2) != 0) buffer.Write(Score);
            if ((dirtyFlags & 4) != 0) buffer.Write(ShooteCount);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            // Example: a mask of 4 reads only ShooteCount, leaving Type and Score as they were.
            if ((mask & 1) != 0) Type = (SessionType)buffer.ReadInt32();
            if ((mask & 2) != 0) Score = buffer.ReadInt32();
            if ((mask & 4) != 0) ShooteCount = buffer.ReadInt32();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
