/*
 * Holds a mission's ID, level, current progress value and state, and also implements
 * IMissionMessage. Setters hand each value to SetProperty at positions 0 to 3 and then raise
 * PropertyChanged. Serialize writes the dirty mask and only the marked fields, with the state as
 * an Int32, then clears the mask. Deserialize reads the mask and updates the flagged fields in the
 * same order.
 */
using System;
using Lidgren.Network;
using Gravity.DataBinding;

namespace Gravity.ShootArrow {
    [MessageCodeGeneration(true, true)]
    public class LevelMissionMessage : MarkableObject, IMessage, INotifyPropertyChanged, IMissionMessage 
    {
        private int missionID;

        private int level;

        private int currentValue;

        private MissionState state;

        public event Action<object, string> PropertyChanged;

        public int MissionID {
            get { return missionID; }
            set {
                this.SetProperty(ref missionID, value, 0);
                NotifyPropertyChanged("MissionID");
            }
        }

        public int Level {
            get { return level; }
            set {
                this.SetProperty(ref level, value, 1);
                NotifyPropertyChanged("Level");
            }
        }

        public int CurrentValue {
            get { return currentValue; }
            set {
                this.SetProperty(ref currentValue, value, 2);
                NotifyPropertyChanged("CurrentValue");
            }
        }

        public MissionState State {
            get { return state; }
            set {
                this.SetProperty(ref state, value, 3);
                NotifyPropertyChanged("State");
            }
        }

        public void Serialize(NetBuffer buffer) {
            buffer.Write((byte)dirtyFlags);
            if ((dirtyFlags & 1) != 0) buffer.Write(MissionID);
            if ((dirtyFlags & 2) != 0) buffer.Write(Level);
            if ((dirtyFlags & 4) != 0) buffer.Write(CurrentValue);
            // MissionState is sent as its underlying Int32, which takes four bytes in the buffer.
            if ((dirtyFlags & 8) != 0) buffer.Write((int)this.State);
            dirtyFlags = 0;
        }

        public void Deserialize(NetBuffer buffer) {
            byte mask = buffer.ReadByte();
            if ((mask & 1) != 0) MissionID = buffer.ReadInt32();
            if ((mask & 2) != 0) Level = buffer.ReadInt32();
            if ((mask & 4) != 0) CurrentValue = buffer.ReadInt32();
            // The Int32 is cast directly to MissionState, so whatever number arrives becomes the
            // state value without any mapping step.
            if ((mask & 8) != 0) this.State = (MissionState)buffer.ReadInt32();
        }

        protected void NotifyPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) handler(this, propertyName);
        }
    }
}
