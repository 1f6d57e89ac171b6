/*
 * Pairs an ID with the date it was last fetched, sent as a delta message. Setters use positions 0
 * and 1, so the mask byte carries bit 1 for Id and bit 2 for LastFetchDate. Deserialize assigns
 * only the flagged fields through the setters, which also raise PropertyChanged.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class FreeGlodRewardItem : MarkableObject, IMessage, INotifyPropertyChanged {
        private string id;

        private DateTime lastFetchDate;        

        public event Action<object, string> PropertyChanged;

        public string Id {
            get { return id; }
            set {
                this.SetProperty(ref id, value, 0);
                NotifyPropertyChanged("Id");
            }
        }

        public DateTime LastFetchDate {
            get { return lastFetchDate; }
            set {
                this.SetProperty(ref lastFetchDate, value, 1);
                NotifyPropertyChanged("LastFetchDate");
            }
        }

        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            if ((dirtyFlags & 1) != 0) buffer.Write(Id);
            // The date is written with NetBufferExtension, and the read side uses its ReadDateTime
            // so that both ends agree on the encoding.
            if ((dirtyFlags & 2) != 0) NetBufferExtension.Write(buffer, LastFetchDate);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            if ((mask & 1) != 0) Id = buffer.ReadString();
            if ((mask & 2) != 0) LastFetchDate = NetBufferExtension.ReadDateTime(buffer);
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
