/*
 * Carries an item id and a new-item flag as a one-byte change mask, followed by only the fields
 * whose bits are set: bit 1 for ItemID and bit 2 for IsNewFlag.
 */
using Lidgren.Network;
using Gravity.DataBinding;
using System;

namespace Gravity.ShootArrow
{
	[MessageCodeGeneration(true, true)]
	public class CharacterItem : MarkableObject, IMessage, INotifyPropertyChanged
	{
		private string itemID;
		private bool isNewFlag;

		public CharacterItem()
		{
		}

		public event Action<object, string> PropertyChanged;

		public string ItemID
		{
			get { return this.itemID; }
			set
			{
				this.SetProperty<string>(ref this.itemID, value, 0);
				this.NotifyPropertyChanged("ItemID");
			}
		}

		public bool IsNewFlag
		{
			get { return this.isNewFlag; }
			set
			{
				this.SetProperty<bool>(ref this.isNewFlag, value, 1);
				this.NotifyPropertyChanged("IsNewFlag");
			}
		}

		public void Serialize(NetBuffer buffer)
		{
			buffer.Write((byte)this.dirtyFlags);
			if ((this.dirtyFlags & 1) != 0)
				buffer.Write(this.ItemID);
			if ((this.dirtyFlags & 2) != 0)
				buffer.Write(this.IsNewFlag);
			// The mask is cleared only after both fields are written, so any set made afterwards
			// starts a fresh delta.
			this.dirtyFlags = 0;
		}

		public void Deserialize(NetBuffer buffer)
		{
			byte flags = buffer.ReadByte();
			// Reading through the setters raises PropertyChanged for each field that was received.
			if ((flags & 1) != 0)
				this.ItemID = buffer.ReadString();
			if ((flags & 2) != 0)
				this.IsNewFlag = buffer.ReadBoolean();
		}

		protected void NotifyPropertyChanged(string propertyName)
		{
			Action<object, string> handler = this.PropertyChanged;
			if (handler != null)
				handler(this, propertyName);
		}
	}
}
