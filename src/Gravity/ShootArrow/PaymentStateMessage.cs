/*
 * Wraps a single PackageCategoryFlag value as a change-tracked message: a mask byte, then the
 * value as an int only when bit 1 is set.
 */
using Lidgren.Network;
using Gravity.DataBinding;
using System;

namespace Gravity.ShootArrow
{
	[MessageCodeGeneration(true, true)]
	public class PaymentStateMessage : MarkableObject, IMessage, INotifyPropertyChanged
	{
		private PackageCategoryFlag packageFlag;

		public PaymentStateMessage()
		{
		}

		public event Action<object, string> PropertyChanged;

		public PackageCategoryFlag PackageFlag
		{
			get { return this.packageFlag; }
			set
			{
				this.SetProperty<PackageCategoryFlag>(ref this.packageFlag, value, 0);
				this.NotifyPropertyChanged("PackageFlag");
			}
		}

		public void Serialize(NetBuffer buffer)
		{
			buffer.Write((byte)this.dirtyFlags);
			// Cast to int so that Deserialize can read it with ReadInt32.
			if ((this.dirtyFlags & 1) != 0)
				buffer.Write((int)this.PackageFlag);
			this.dirtyFlags = 0;
		}

		public void Deserialize(NetBuffer buffer)
		{
			// The mask byte is consumed and tested inline, and only bit 1 has any meaning here.
			if ((buffer.ReadByte() & 1) != 0)
				this.PackageFlag = (PackageCategoryFlag)buffer.ReadInt32();
		}

		protected void NotifyPropertyChanged(string propertyName)
		{
			Action<object, string> handler = this.PropertyChanged;
			if (handler != null)
				handler(this, propertyName);
		}
	}
}
