/*
 * Holds an ad item's id, view count, start time and state, and sends only the fields changed since
 * the last send. Each setter stores its value through SetProperty with a slot number and then
 * raises PropertyChanged. Serialize writes a one-byte mask, then the fields whose bits are set in
 * slot order, and then clears the mask. Deserialize must read in that same order, and fields
 * missing from the received mask keep their present values.
 */
using Lidgren.Network;
using Gravity.DataBinding;
using System;

namespace Gravity.ShootArrow
{
	[MessageCodeGeneration(true, true)]
	public class AdvertisementItemState : MarkableObject, IMessage, INotifyPropertyChanged
	{
		private string itemID;
		private int viewCount;
		private DateTime startTime;
		private AdsItemSate itemState;

		public AdvertisementItemState()
		{
		}

		public event Action<object, string> PropertyChanged;

		public string ItemID
		{
			get { return this.itemID; }
			set
			{
				// Slot 0 pairs with mask bit 1 in Serialize, and slot n pairs with 1 << n, so slot
				// 3 below is bit 8.
				this.SetProperty<string>(ref this.itemID, value, 0);
				this.NotifyPropertyChanged("ItemID");
			}
		}

		public int ViewCount
		{
			get { return this.viewCount; }
			set
			{
				this.SetProperty<int>(ref this.viewCount, value, 1);
				this.NotifyPropertyChanged("ViewCount");
			}
		}

		public DateTime StartTime
		{
			get { return this.startTime; }
			set
			{
				this.SetProperty<DateTime>(ref this.startTime, value, 2);
				this.NotifyPropertyChanged("StartTime");
			}
		}

		public AdsItemSate ItemState
		{
			get { return this.itemState; }
			set
			{
				this.SetProperty<AdsItemSate>(ref this.itemState, value, 3);
				this.NotifyPropertyChanged("ItemState");
			}
		}

		public void Serialize(NetBuffer buffer)
		{
			buffer.Write((byte)this.dirtyFlags);
			if ((this.dirtyFlags & 1) != 0)
				buffer.Write(this.ItemID);
			if ((this.dirtyFlags & 2) != 0)
				buffer.Write(this.ViewCount);
			if ((this.dirtyFlags & 4) != 0)
				NetBufferExtension.Write(buffer, this.StartTime);
			if ((this.dirtyFlags & 8) != 0)
				buffer.Write((int)this.ItemState);
			// Because the mask is cleared here, a second Serialize with no sets in between writes
			// only a single zero byte.
			this.dirtyFlags = 0;
		}

		public void Deserialize(NetBuffer buffer)
		{
			byte flags = buffer.ReadByte();
			if ((flags & 1) != 0)
				this.ItemID = buffer.ReadString();
			if ((flags & 2) != 0)
				this.ViewCount = buffer.ReadInt32();
			if ((flags & 4) != 0)
				this.StartTime = NetBufferExtension.ReadDateTime(buffer);
			if ((flags & 8) != 0)
				this.ItemState = (AdsItemSate)buffer.ReadInt32();
		}

		protected void NotifyPropertyChanged(string propertyName)
		{
			Action<object, string> handler = this.PropertyChanged;
			if (handler != null)
				handler(this, propertyName);
		}
	}
}
