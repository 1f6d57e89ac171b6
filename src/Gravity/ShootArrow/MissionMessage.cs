/*
 * Carries a mission's id, current value and state, and also implements IMissionMessage. Changes
 * are marked by slot: 0 for MissionID, 1 for CurrentValue and 2 for State. If only bit 2 is set,
 * Serialize outputs the byte 2 followed by one int.
 */
using Lidgren.Network;
using Gravity.DataBinding;
using System;

namespace Gravity.ShootArrow
{
	[MessageCodeGeneration(true, true)]
	public class MissionMessage : MarkableObject, IMessage, INotifyPropertyChanged, IMissionMessage
	{
		private int missionID;
		private int currentValue;
		private MissionState state;

		public MissionMessage()
		{
		}

		public event Action<object, string> PropertyChanged;

		public int MissionID
		{
			get { return this.missionID; }
			set
			{
				this.SetProperty<int>(ref this.missionID, value, 0);
				this.NotifyPropertyChanged("MissionID");
			}
		}

		public int CurrentValue
		{
			get { return this.currentValue; }
			set
			{
				this.SetProperty<int>(ref this.currentValue, value, 1);
				this.NotifyPropertyChanged("CurrentValue");
			}
		}

		public MissionState State
		{
			get { return this.state; }
			set
			{
				this.SetProperty<MissionState>(ref this.state, value, 2);
				this.NotifyPropertyChanged("State");
			}
		}

		public void Serialize(NetBuffer buffer)
		{
			buffer.Write((byte)this.dirtyFlags);
			if ((this.dirtyFlags & 1) != 0)
				buffer.Write(this.MissionID);
			if ((this.dirtyFlags & 2) != 0)
				buffer.Write(this.CurrentValue);
			if ((this.dirtyFlags & 4) != 0)
				buffer.Write((int)this.State);
			this.dirtyFlags = 0;
		}

		/// <summary>
		/// Bits absent from the received mask leave the matching fields untouched, so a partial
		/// message updates the object rather than replacing it.
		/// </summary>
		public void Deserialize(NetBuffer buffer)
		{
			byte flags = buffer.ReadByte();
			if ((flags & 1) != 0)
				this.MissionID = buffer.ReadInt32();
			if ((flags & 2) != 0)
				this.CurrentValue = buffer.ReadInt32();
			// State arrives as an int and is cast back to MissionState.
			if ((flags & 4) != 0)
				this.State = (MissionState)buffer.ReadInt32();
		}

		protected void NotifyPropertyChanged(string propertyName)
		{
			Action<object, string> handler = this.PropertyChanged;
			if (handler != null)
				handler(this, propertyName);
		}
	}
}
