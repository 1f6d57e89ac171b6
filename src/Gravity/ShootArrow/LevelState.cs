/*
 * Tracks one level's id, best and last star ratings, best score and unlock state as a
 * change-tracked message. Setters record each change under slots 0 to 4 and raise PropertyChanged
 * on every assignment, even when the value is equal. Serialize emits a byte mask, then the flagged
 * fields with the three enums written as 32-bit ints, and then resets the mask. Deserialize reads
 * them back in the same order and casts the ints to their enums.
 */
using Lidgren.Network;
using Gravity.DataBinding;
using System;

namespace Gravity.ShootArrow
{
	[MessageCodeGeneration(true, true)]
	public class LevelState : MarkableObject, IMessage, INotifyPropertyChanged
	{
		private int levelID;
		private LevelStarNumber bestStarLevel;
		private LevelStarNumber lastStarLevel;
		private int bestScore;
		private LevelUnlockState unlockState;

		public LevelState()
		{
		}

		public event Action<object, string> PropertyChanged;

		public int LevelID
		{
			get { return this.levelID; }
			set
			{
				this.SetProperty<int>(ref this.levelID, value, 0);
				this.NotifyPropertyChanged("LevelID");
			}
		}

		public LevelStarNumber BestStarLevel
		{
			get { return this.bestStarLevel; }
			set
			{
				this.SetProperty<LevelStarNumber>(ref this.bestStarLevel, value, 1);
				this.NotifyPropertyChanged("BestStarLevel");
			}
		}

		public LevelStarNumber LastStarLevel
		{
			get { return this.lastStarLevel; }
			set
			{
				this.SetProperty<LevelStarNumber>(ref this.lastStarLevel, value, 2);
				this.NotifyPropertyChanged("LastStarLevel");
			}
		}

		public int BestScore
		{
			get { return this.bestScore; }
			set
			{
				this.SetProperty<int>(ref this.bestScore, value, 3);
				this.NotifyPropertyChanged("BestScore");
			}
		}

		public LevelUnlockState UnlockState
		{
			get { return this.unlockState; }
			set
			{
				this.SetProperty<LevelUnlockState>(ref this.unlockState, value, 4);
				this.NotifyPropertyChanged("UnlockState");
			}
		}

		public void Serialize(NetBuffer buffer)
		{
			// All five slots fit in the byte, since the highest bit used is 16 (slot 4).
			buffer.Write((byte)this.dirtyFlags);
			if ((this.dirtyFlags & 1) != 0)
				buffer.Write(this.LevelID);
			if ((this.dirtyFlags & 2) != 0)
				buffer.Write((int)this.BestStarLevel);
			if ((this.dirtyFlags & 4) != 0)
				buffer.Write((int)this.LastStarLevel);
			if ((this.dirtyFlags & 8) != 0)
				buffer.Write(this.BestScore);
			if ((this.dirtyFlags & 16) != 0)
				buffer.Write((int)this.UnlockState);
			// Reset after writing so the next call carries only later changes.
			this.dirtyFlags = 0;
		}

		public void Deserialize(NetBuffer buffer)
		{
			byte flags = buffer.ReadByte();
			if ((flags & 1) != 0)
				this.LevelID = buffer.ReadInt32();
			// An int with no matching enum member is cast without a check and stored as it is.
			if ((flags & 2) != 0)
				this.BestStarLevel = (LevelStarNumber)buffer.ReadInt32();
			if ((flags & 4) != 0)
				this.LastStarLevel = (LevelStarNumber)buffer.ReadInt32();
			if ((flags & 8) != 0)
				this.BestScore = buffer.ReadInt32();
			if ((flags & 16) != 0)
				this.UnlockState = (LevelUnlockState)buffer.ReadInt32();
		}

		protected void NotifyPropertyChanged(string propertyName)
		{
			Action<object, string> handler = this.PropertyChanged;
			if (handler != null)
				handler(this, propertyName);
		}
	}
}
