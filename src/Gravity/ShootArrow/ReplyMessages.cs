using System.Collections.Generic;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// Plain data holders moved as whole objects (WriteObject/ReadObject), like those in
    /// Messages.cs.
    /// </summary>
    public class ViewAdReplyMessage
    {
        public string AdItemID;
        public List<Reward> Rewards;

        public ViewAdReplyMessage()
        {
            Rewards = new List<Reward>();
        }
    }

    public class RewardReplyMessage
    {
        public List<Reward> Rewards;

        public RewardReplyMessage()
        {
            Rewards = new List<Reward>();
        }
    }

    /// <summary>
    /// The outcome of a played level, sent by EndStoryLevel and EndEndlessLevel.
    /// </summary>
    public class LevelEndMessage
    {
        public int LevelID;
        public bool IsVictory;
        public int Score;
        public LevelStarNumber StarNumber;
    }
}
