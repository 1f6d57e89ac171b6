using Lidgren.Network;
using Gravity.DataBinding;
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
	/// <summary>
	/// Holds what the player owns. CarShopUnlockItems maps a car ID to its unlock entry, whose
	/// Skin lists the unlocked skin indexes separated by commas ("0,1"). The dictionary is sent
	/// as a delta against a private copy of what was last sent, like StateMessage's.
	/// </summary>
	[MessageCodeGeneration(true, true)]
	public class InventoryMessage : MarkableObject, IMessage
	{
		private ObservableDictionary<string, CarShopUnlockItem> carShopUnlockItems;
		/// <summary>
		/// The last-sent snapshot of carShopUnlockItems; it starts empty and only Serialize
		/// touches it.
		/// </summary>
		private Dictionary<string, CarShopUnlockItem> _carShopUnlockItems;

		public InventoryMessage()
		{
			this.carShopUnlockItems = new ObservableDictionary<string, CarShopUnlockItem>();
			this._carShopUnlockItems = new Dictionary<string, CarShopUnlockItem>();
		}

		public ObservableDictionary<string, CarShopUnlockItem> CarShopUnlockItems
		{
			get { return this.carShopUnlockItems; }
		}

		#region Serialization
		public void Serialize(NetBuffer buffer)
		{
			NetBufferExtension.WriteMessageDictionaryDelta<string, CarShopUnlockItem>(buffer, this.carShopUnlockItems, this._carShopUnlockItems);
		}

		/// <summary>
		/// The delta is applied in place; entries absent from it keep their current values.
		/// </summary>
		public void Deserialize(NetBuffer buffer)
		{
			NetBufferExtension.ReadMessageDictionaryDelta<string, CarShopUnlockItem>(buffer, this.carShopUnlockItems);
		}
		#endregion
	}
}
