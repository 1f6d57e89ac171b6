/*
 * Gathers one scalar, the count of unlocked chapters, and eleven keyed collections of per-item
 * messages for levels, missions, ad items, gacha and reward entries, and rank data. The scalar
 * uses the usual one-byte mask. Each collection is an ObservableDictionary paired with a plain
 * Dictionary of the same type. Serialize hands NetBufferExtension both members of each pair, while
 * Deserialize hands it only the observable one. Both walk the eleven collections in one fixed
 * order, which must stay identical on the two sides.
 */
using Lidgren.Network;
using Gravity.DataBinding;
using System;
using System.Collections.Generic;

namespace Gravity.ShootArrow
{
	[MessageCodeGeneration(true, true)]
	public class StateMessage : MarkableObject, IMessage, INotifyPropertyChanged
	{
		private int unlockedLevelChapters;
		private ObservableDictionary<int, LevelChapterState> levelChapterStates;
		private ObservableDictionary<int, LevelState> levelStates;
		private ObservableDictionary<int, MissionMessage> avatarMissions;
		private ObservableDictionary<string, AdvertisementItemState> adItemStates;
		private ObservableDictionary<int, MissionMessage> dailyMissions;
		private ObservableDictionary<int, LevelMissionMessage> achievementMissions;
		private ObservableDictionary<int, MissionMessage> playerLevelMissions;
		private ObservableDictionary<string, GachaWeightItem> gachaWeightItems;
		private ObservableDictionary<int, BattleGachaBoxItem> battleGachaBoxItems;
		private ObservableDictionary<string, FreeGlodRewardItem> freeGlodRewardItems;
		private ObservableDictionary<int, RankItemData> rankDataItems;
		/// <summary>
		/// Each underscore dictionary is the partner of the observable dictionary of the same name.
		/// Only Serialize's WriteMessageDictionaryDelta calls receive it; Deserialize never passes
		/// it anywhere.
		/// </summary>
		private Dictionary<int, LevelChapterState> _levelChapterStates;
		private Dictionary<int, LevelState> _levelStates;
		private Dictionary<int, MissionMessage> _avatarMissions;
		private Dictionary<string, AdvertisementItemState> _adItemStates;
		private Dictionary<int, MissionMessage> _dailyMissions;
		private Dictionary<int, LevelMissionMessage> _achievementMissions;
		private Dictionary<int, MissionMessage> _playerLevelMissions;
		private Dictionary<string, GachaWeightItem> _gachaWeightItems;
		private Dictionary<int, BattleGachaBoxItem> _battleGachaBoxItems;
		private Dictionary<string, FreeGlodRewardItem> _freeGlodRewardItems;
		private Dictionary<int, RankItemData> _rankDataItems;

		/// <summary>
		/// Every dictionary starts empty, so Serialize and Deserialize always have an instance to
		/// pass. Deserialize passes the existing observable dictionaries and never assigns new
		/// ones.
		/// </summary>
		public StateMessage()
		{
			this.levelChapterStates = new ObservableDictionary<int, LevelChapterState>();
			this.levelStates = new ObservableDictionary<int, LevelState>();
			this.avatarMissions = new ObservableDictionary<int, MissionMessage>();
            this.adItemStates = new ObservableDictionary<string, AdvertisementItemState>();
            this.dailyMissions = new ObservableDictionary<int, MissionMessage>();
            this.achievementMissions = new ObservableDictionary<int, LevelMissionMessage>();
            this.playerLevelMissions = new ObservableDictionary<int, MissionMessage>();
            this.gachaWeightItems = new ObservableDictionary<string, GachaWeightItem>();
            this.battleGachaBoxItems = new ObservableDictionary<int, BattleGachaBoxItem>();
            this.freeGlodRewardItems = new ObservableDictionary<string, FreeGlodRewardItem>();
            this.rankDataItems = new ObservableDictionary<int, RankItemData>();
			this._levelChapterStates = new Dictionary<int, LevelChapterState>();
			this._levelStates = new Dictionary<int, LevelState>();
			this._avatarMissions = new Dictionary<int, MissionMessage>();
			this._adItemStates = new Dictionary<string, AdvertisementItemState>();
			this._dailyMissions = new Dictionary<int, MissionMessage>();
			this._achievementMissions = new Dictionary<int, LevelMissionMessage>();
			this._playerLevelMissions = new Dictionary<int, MissionMessage>();
			this._gachaWeightItems = new Dictionary<string, GachaWeightItem>();
			this._battleGachaBoxItems = new Dictionary<int, BattleGachaBoxItem>();
			this._freeGlodRewardItems = new Dictionary<string, FreeGlodRewardItem>();
			this._rankDataItems = new Dictionary<int, RankItemData>();
        }

		public event Action<object, string> PropertyChanged;

		public int UnlockedLevelChapters
		{
			get { return this.unlockedLevelChapters; }
			set
			{
				// Slot 0 is the only slot used in this class, and it matches bit 1 in Serialize.
				this.SetProperty<int>(ref this.unlockedLevelChapters, value, 0);
				this.NotifyPropertyChanged("UnlockedLevelChapters");
			}
		}

		#region Collections
		/// <summary>
		/// The first eight collections are get-only, so callers can change their contents but can
		/// never swap the instance.
		/// </summary>
		public ObservableDictionary<int, LevelChapterState> LevelChapterStates
		{
			get { return this.levelChapterStates; }
		}

        public ObservableDictionary<int, LevelState> LevelStates
		{
			get { return this.levelStates; }
		}

        public ObservableDictionary<int, MissionMessage> AvatarMissions
		{
			get { return this.avatarMissions; }
		}

        public ObservableDictionary<string, AdvertisementItemState> AdItemStates
        {
            get { return this.adItemStates; }
        }

        public ObservableDictionary<int, MissionMessage> DailyMissions
        {
            get { return this.dailyMissions; }
        }

        public ObservableDictionary<int, LevelMissionMessage> AchievementMissions
        {
            get { return this.achievementMissions; }
        }

        public ObservableDictionary<int, MissionMessage> PlayerLevelMissions
        {
            get { return this.playerLevelMissions; }
        }

        public ObservableDictionary<string, GachaWeightItem> GachaWeightItems
        {
            get { return this.gachaWeightItems; }
        }

        /// <summary>
        /// This setter, like the two below it, replaces the observable dictionary without touching
        /// its underscore partner and without raising PropertyChanged. The partner therefore stays
        /// the one that was paired with the previous instance.
        /// </summary>
        public ObservableDictionary<int, BattleGachaBoxItem> BattleGachaBoxItems
        {
            get { return this.battleGachaBoxItems; }
            set { this.battleGachaBoxItems = value; }
        }

        public ObservableDictionary<string, FreeGlodRewardItem> FreeGlodRewardItems
        {
            get { return this.freeGlodRewardItems; }
            set { this.freeGlodRewardItems = value; }
        }

        public ObservableDictionary<int, RankItemData> RankDataItems
        {
            get { return this.rankDataItems; }
            set { this.rankDataItems = value; }
        }
        #endregion

		#region Serialization
		public void Serialize(NetBuffer buffer)
		{
			// Only bit 1 is ever tested, so this byte carries just the UnlockedLevelChapters
			// change.
			buffer.Write((byte)this.dirtyFlags);
			if ((this.dirtyFlags & 1) != 0)
				buffer.Write(this.UnlockedLevelChapters);
			// The mask is reset before the collections are written, and changes to the collections
			// are not reflected in it.
			this.dirtyFlags = 0;
			// Each call gets the live dictionary and its underscore partner, and the eleven calls
			// run in field order. Changing the key or value type of one pair requires matching
			// generic arguments in both Serialize and Deserialize.
			NetBufferExtension.WriteMessageDictionaryDelta<int, LevelChapterState>(buffer, this.levelChapterStates, this._levelChapterStates);
			NetBufferExtension.WriteMessageDictionaryDelta<int, LevelState>(buffer, this.levelStates, this._levelStates);
			NetBufferExtension.WriteMessageDictionaryDelta<int, MissionMessage>(buffer, this.avatarMissions, this._avatarMissions);
			NetBufferExtension.WriteMessageDictionaryDelta<string, AdvertisementItemState>(buffer, this.adItemStates, this._adItemStates);
			NetBufferExtension.WriteMessageDictionaryDelta<int, MissionMessage>(buffer, this.dailyMissions, this._dailyMissions);
			NetBufferExtension.WriteMessageDictionaryDelta<int, LevelMissionMessage>(buffer, this.achievementMissions, this._achievementMissions);
			NetBufferExtension.WriteMessageDictionaryDelta<int, MissionMessage>(buffer, this.playerLevelMissions, this._playerLevelMissions);
			NetBufferExtension.WriteMessageDictionaryDelta<string, GachaWeightItem>(buffer, this.gachaWeightItems, this._gachaWeightItems);
			NetBufferExtension.WriteMessageDictionaryDelta<int, BattleGachaBoxItem>(buffer, this.battleGachaBoxItems, this._battleGachaBoxItems);
			NetBufferExtension.WriteMessageDictionaryDelta<string, FreeGlodRewardItem>(buffer, this.freeGlodRewardItems, this._freeGlodRewardItems);
			NetBufferExtension.WriteMessageDictionaryDelta<int, RankItemData>(buffer, this.rankDataItems, this._rankDataItems);
		}

		public void Deserialize(NetBuffer buffer)
		{
			// The mask byte is read and tested inline. When bit 1 is clear, the chapter count
			// keeps its value and reading moves straight on to the collections.
			if ((buffer.ReadByte() & 1) != 0)
				this.UnlockedLevelChapters = buffer.ReadInt32();
			// The collection reads follow the scalar immediately, in Serialize's order: chapter
			// states, level states, avatar, ad items, daily, achievement and player-level
			// missions, gacha weights, battle gacha boxes, free reward items, then rank data.
			NetBufferExtension.ReadMessageDictionaryDelta<int, LevelChapterState>(buffer, this.levelChapterStates);
			NetBufferExtension.ReadMessageDictionaryDelta<int, LevelState>(buffer, this.levelStates);
			NetBufferExtension.ReadMessageDictionaryDelta<int, MissionMessage>(buffer, this.avatarMissions);
			NetBufferExtension.ReadMessageDictionaryDelta<string, AdvertisementItemState>(buffer, this.adItemStates);
			NetBufferExtension.ReadMessageDictionaryDelta<int, MissionMessage>(buffer, this.dailyMissions);
			NetBufferExtension.ReadMessageDictionaryDelta<int, LevelMissionMessage>(buffer, this.achievementMissions);
			NetBufferExtension.ReadMessageDictionaryDelta<int, MissionMessage>(buffer, this.playerLevelMissions);
			NetBufferExtension.ReadMessageDictionaryDelta<string, GachaWeightItem>(buffer, this.gachaWeightItems);
			NetBufferExtension.ReadMessageDictionaryDelta<int, BattleGachaBoxItem>(buffer, this.battleGachaBoxItems);
			NetBufferExtension.ReadMessageDictionaryDelta<string, FreeGlodRewardItem>(buffer, this.freeGlodRewardItems);
			NetBufferExtension.ReadMessageDictionaryDelta<int, RankItemData>(buffer, this.rankDataItems);
		}
		#endregion

		protected void NotifyPropertyChanged(string propertyName)
		{
			// Invoked with a property name only for UnlockedLevelChapters; dictionary contents and
			// the three collection setters raise nothing through this event.
			Action<object, string> handler = this.PropertyChanged;
			if (handler != null)
				handler(this, propertyName);
		}
    }
}
