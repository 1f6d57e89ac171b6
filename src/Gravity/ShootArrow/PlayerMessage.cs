/*
 * Holds user identity, currencies, levels, dates and flags, plus two nested messages: a rank entry
 * and the payment state. The nineteen scalar properties are tracked under slots 0 to 18. Serialize
 * writes the mask, then each flagged field in slot order, clears the mask, and finally appends
 * both nested messages through WriteMessage. Deserialize mirrors that exact order, so adding or
 * moving a field means changing both methods and keeping the slot, the mask bit and the position
 * in step. The nested messages are not covered by the mask.
 */
using Gravity.DataBinding;
using Lidgren.Network;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Gravity.ShootArrow
{
	[MessageCodeGeneration(true, true)]
	public class PlayerMessage : MarkableObject, IMessage, INotifyPropertyChanged
	{
		private string userID;
		private string username;
		private string userIcon;
		/// <summary>
		/// Marks this ObscuredLong field with long as its message type, which matches the Int64
		/// that Serialize and Deserialize use for Gold and Diamond.
		/// </summary>
		[MessagePropertyType(typeof(long))]
		private ObscuredLong gold;
		[MessagePropertyType(typeof(long))]
		private ObscuredLong diamond;
		private int playerLevel;
		private int empirical;
		private int gameLevel;
		private string carModelID;
		private int carModelSkinIndex;
		private DateTime registDate;
		private int freeGachaBoxIndex;
		private DateTime freeGachaBoxDate;
		private DateTime luckyPlateDate;
		private RankItemData localPlayerRank;
		private bool claimPlayerLevelFlag;
		private string selectedCharacter;
		private PaymentStateMessage paymentState;
		private DateTime lastSignTime;
		private int signDays;
		private bool freeReviveFlag;

		/// <summary>
		/// Both nested messages are created here because Deserialize reads into the existing
		/// instances and never assigns new ones.
		/// </summary>
		public PlayerMessage()
		{
			this.paymentState = new PaymentStateMessage();
			this.localPlayerRank = new RankItemData();
		}

		public event Action<object, string> PropertyChanged;

		#region Properties
		public string UserID
		{
			get { return this.userID; }
			set
			{
				this.SetProperty<string>(ref this.userID, value, 0);
				this.NotifyPropertyChanged("UserID");
			}
		}

		public string Username
		{
			get { return this.username; }
			set
			{
				this.SetProperty<string>(ref this.username, value, 1);
				this.NotifyPropertyChanged("Username");
			}
		}

		public string UserIcon
		{
			get { return this.userIcon; }
			set
			{
				this.SetProperty<string>(ref this.userIcon, value, 2);
				this.NotifyPropertyChanged("UserIcon");
			}
		}

		public long Gold
		{
			// ObscuredLong converts implicitly to and from long, so callers see a plain long while
			// the field keeps the obscured form.
			get { return this.gold; }
			set
			{
				// The incoming long becomes an ObscuredLong here so that it matches the field type
				// passed by ref.
				this.SetProperty<ObscuredLong>(ref this.gold, value, 3);
				this.NotifyPropertyChanged("Gold");
			}
		}

		public long Diamond
		{
			get { return this.diamond; }
			set
			{
				this.SetProperty<ObscuredLong>(ref this.diamond, value, 4);
				this.NotifyPropertyChanged("Diamond");
			}
		}

		public int PlayerLevel
		{
			get { return this.playerLevel; }
			set
			{
				this.SetProperty<int>(ref this.playerLevel, value, 5);
				this.NotifyPropertyChanged("PlayerLevel");
			}
		}

		public int Empirical
		{
			get { return this.empirical; }
			set
			{
				this.SetProperty<int>(ref this.empirical, value, 6);
				this.NotifyPropertyChanged("Empirical");
			}
		}

		public int GameLevel
		{
			get { return this.gameLevel; }
			set
			{
				this.SetProperty<int>(ref this.gameLevel, value, 7);
				this.NotifyPropertyChanged("GameLevel");
			}
		}

		public string CarModelID
		{
			get { return this.carModelID; }
			set
			{
				this.SetProperty<string>(ref this.carModelID, value, 8);
				this.NotifyPropertyChanged("CarModelID");
			}
		}

		public int CarModelSkinIndex
		{
			get { return this.carModelSkinIndex; }
			set
			{
				this.SetProperty<int>(ref this.carModelSkinIndex, value, 9);
				this.NotifyPropertyChanged("CarModelSkinIndex");
			}
		}

		public DateTime RegistDate
		{
			get { return this.registDate; }
			set
			{
				this.SetProperty<DateTime>(ref this.registDate, value, 10);
				this.NotifyPropertyChanged("RegistDate");
			}
		}

		public int FreeGachaBoxIndex
		{
			get { return this.freeGachaBoxIndex; }
			set
			{
				this.SetProperty<int>(ref this.freeGachaBoxIndex, value, 11);
				this.NotifyPropertyChanged("FreeGachaBoxIndex");
			}
		}

		public DateTime FreeGachaBoxDate
		{
			get { return this.freeGachaBoxDate; }
			set
			{
				this.SetProperty<DateTime>(ref this.freeGachaBoxDate, value, 12);
				this.NotifyPropertyChanged("FreeGachaBoxDate");
			}
		}

		public DateTime LuckyPlateDate
		{
			get { return this.luckyPlateDate; }
			set
			{
				this.SetProperty<DateTime>(ref this.luckyPlateDate, value, 13);
				this.NotifyPropertyChanged("LuckyPlateDate");
			}
		}

		public bool ClaimPlayerLevelFlag
		{
			get { return this.claimPlayerLevelFlag; }
			set
			{
				this.SetProperty<bool>(ref this.claimPlayerLevelFlag, value, 14);
				this.NotifyPropertyChanged("ClaimPlayerLevelFlag");
			}
		}

		public string SelectedCharacter
		{
			get { return this.selectedCharacter; }
			set
			{
				this.SetProperty<string>(ref this.selectedCharacter, value, 15);
				this.NotifyPropertyChanged("SelectedCharacter");
			}
		}

		public DateTime LastSignTime
		{
			get { return this.lastSignTime; }
			set
			{
				this.SetProperty<DateTime>(ref this.lastSignTime, value, 16);
				this.NotifyPropertyChanged("LastSignTime");
			}
		}

		public int SignDays
		{
			get { return this.signDays; }
			set
			{
				this.SetProperty<int>(ref this.signDays, value, 17);
				this.NotifyPropertyChanged("SignDays");
			}
		}

		public bool FreeReviveFlag
		{
			get { return this.freeReviveFlag; }
			set
			{
				this.SetProperty<bool>(ref this.freeReviveFlag, value, 18);
				this.NotifyPropertyChanged("FreeReviveFlag");
			}
		}
		#endregion

		#region PaymentState
		/// <summary>
		/// Unlike the properties above, this setter records no slot and raises no PropertyChanged.
		/// The payment state is written by WriteMessage on every Serialize call, outside the mask.
		/// </summary>
		public PaymentStateMessage PaymentState
		{
			get { return this.paymentState; }
			set { this.paymentState = value; }
		}
		#endregion

		#region LocalPlayerRank
		/// <summary>
		/// As with PaymentState, there is no change tracking here. A replacement instance is the
		/// one written by the next Serialize and filled by the next Deserialize.
		/// </summary>
		public RankItemData LocalPlayerRank
		{
			get { return this.localPlayerRank; }
			set { this.localPlayerRank = value; }
		}
		#endregion

		#region Serialization
		public void Serialize(NetBuffer buffer)
		{
			// There is no byte cast here, unlike in the smaller messages. The bits reach 262144 (1
			// << 18), which is beyond a byte, and Deserialize reads the mask with ReadInt32, so
			// this write must stay 32 bits wide.
			buffer.Write(this.dirtyFlags);
			if ((this.dirtyFlags & 1) != 0)
				buffer.Write(this.UserID);
			if ((this.dirtyFlags & 2) != 0)
				buffer.Write(this.Username);
			if ((this.dirtyFlags & 4) != 0)
				buffer.Write(this.UserIcon);
			if ((this.dirtyFlags & 8) != 0)
				buffer.Write(this.Gold);
			if ((this.dirtyFlags & 16) != 0)
				buffer.Write(this.Diamond);
			if ((this.dirtyFlags & 32) != 0)
				buffer.Write(this.PlayerLevel);
			if ((this.dirtyFlags & 64) != 0)
				buffer.Write(this.Empirical);
			if ((this.dirtyFlags & 128) != 0)
				buffer.Write(this.GameLevel);
			if ((this.dirtyFlags & 256) != 0)
				buffer.Write(this.CarModelID);
			if ((this.dirtyFlags & 512) != 0)
				buffer.Write(this.CarModelSkinIndex);
			// DateTime fields go through NetBufferExtension rather than a NetBuffer overload, and
			// must be read back with ReadDateTime.
			if ((this.dirtyFlags & 1024) != 0)
				NetBufferExtension.Write(buffer, this.RegistDate);
			if ((this.dirtyFlags & 2048) != 0)
				buffer.Write(this.FreeGachaBoxIndex);
			if ((this.dirtyFlags & 4096) != 0)
				NetBufferExtension.Write(buffer, this.FreeGachaBoxDate);
			if ((this.dirtyFlags & 8192) != 0)
				NetBufferExtension.Write(buffer, this.LuckyPlateDate);
			if ((this.dirtyFlags & 16384) != 0)
				buffer.Write(this.ClaimPlayerLevelFlag);
			if ((this.dirtyFlags & 32768) != 0)
				buffer.Write(this.SelectedCharacter);
			if ((this.dirtyFlags & 65536) != 0)
				NetBufferExtension.Write(buffer, this.LastSignTime);
			if ((this.dirtyFlags & 131072) != 0)
				buffer.Write(this.SignDays);
			if ((this.dirtyFlags & 262144) != 0)
				buffer.Write(this.FreeReviveFlag);
			// The mask is cleared before the nested messages are written, and both come after
			// every scalar field. The reader expects the rank entry first and the payment state
			// second.
			this.dirtyFlags = 0;
			NetBufferExtension.WriteMessage(buffer, this.localPlayerRank);
			NetBufferExtension.WriteMessage(buffer, this.paymentState);
		}

		public void Deserialize(NetBuffer buffer)
		{
			// For example, a mask of 9 (bits 1 and 8) reads UserID as a string and then Gold as an
			// Int64, leaving every other field as it was.
			int flags = buffer.ReadInt32();
			if ((flags & 1) != 0)
				this.UserID = buffer.ReadString();
			if ((flags & 2) != 0)
				this.Username = buffer.ReadString();
			if ((flags & 4) != 0)
				this.UserIcon = buffer.ReadString();
			// The assignment goes through the Gold setter, so the value is stored obscured and
			// PropertyChanged fires.
			if ((flags & 8) != 0)
				this.Gold = buffer.ReadInt64();
			if ((flags & 16) != 0)
				this.Diamond = buffer.ReadInt64();
			if ((flags & 32) != 0)
				this.PlayerLevel = buffer.ReadInt32();
			if ((flags & 64) != 0)
				this.Empirical = buffer.ReadInt32();
			if ((flags & 128) != 0)
				this.GameLevel = buffer.ReadInt32();
			if ((flags & 256) != 0)
				this.CarModelID = buffer.ReadString();
			if ((flags & 512) != 0)
				this.CarModelSkinIndex = buffer.ReadInt32();
			if ((flags & 1024) != 0)
				this.RegistDate = NetBufferExtension.ReadDateTime(buffer);
			if ((flags & 2048) != 0)
				this.FreeGachaBoxIndex = buffer.ReadInt32();
			if ((flags & 4096) != 0)
				this.FreeGachaBoxDate = NetBufferExtension.ReadDateTime(buffer);
			if ((flags & 8192) != 0)
				this.LuckyPlateDate = NetBufferExtension.ReadDateTime(buffer);
			if ((flags & 16384) != 0)
				this.ClaimPlayerLevelFlag = buffer.ReadBoolean();
			if ((flags & 32768) != 0)
				this.SelectedCharacter = buffer.ReadString();
			if ((flags & 65536) != 0)
				this.LastSignTime = NetBufferExtension.ReadDateTime(buffer);
			if ((flags & 131072) != 0)
				this.SignDays = buffer.ReadInt32();
			if ((flags & 262144) != 0)
				this.FreeReviveFlag = buffer.ReadBoolean();
			// Reads into the existing rank and payment instances, in the order Serialize wrote
			// them.
			NetBufferExtension.ReadMessage(buffer, this.localPlayerRank);
			NetBufferExtension.ReadMessage(buffer, this.paymentState);
		}
		#endregion

		protected void NotifyPropertyChanged(string propertyName)
		{
			// Copying the delegate to a local before the null check stops a concurrent unsubscribe
			// from nulling it between the check and the call.
			Action<object, string> handler = this.PropertyChanged;
			if (handler != null)
				handler(this, propertyName);
		}
	}
}
