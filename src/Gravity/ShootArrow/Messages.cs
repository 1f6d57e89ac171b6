/*
 * Plain data holders with public fields and no serialization logic of their own. They carry system
 * events, platform details, mail content, gacha results, countdowns and ranking data between parts
 * of the program.
 */
using System;
using System.Collections.Generic;

namespace Gravity.ShootArrow {
    public class SystemEventMessage {
        public SystemEventType type;
        public string args;
    }

    public class PlatformInfo {
        public DevicePlatform devicePlatform;
        public string dataEyeID;
        public string channelID;
        public string clientVersionCode;
    }

    public class ServiceMailMessage {
        public string content;
        public string contact;
    }

    public class GachaboxReplyMessage {
        public GachaboxType Type;
        public ItemType ItemType;
        public string ItemID;
        public int Amount;
    }

    public class FreeGachaboxCountdownMessage {
        public GachaboxType FreeType;
        public bool HasCountdown;
        public TimeSpan Countdown;
    }

    public class GachaReplyMessage {
        public string rarityGachaBoxID;
        public List<string> rewards;

        /// <summary>
        /// The rewards list is created up front, so callers can add to it without a null check.
        /// </summary>
        public GachaReplyMessage() {
            rewards = new List<string>();
        }
    }

    public class RankDataMessage {
        public RankItemData localPlayerItem;
        public Dictionary<int, RankItemData> rankDic;

        /// <summary>
        /// Starts with an empty dictionary, so lookups and adds work at once. localPlayerItem is
        /// left null until it is assigned.
        /// </summary>
        public RankDataMessage() {
            rankDic = new Dictionary<int, RankItemData>();
        }
    }
}
