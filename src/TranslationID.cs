/// <summary>
/// Integer keys for translated texts, numbered 0 to 30 in declaration order, covering the language
/// name, tutorial prompts, payment and price formats, shop and statistics texts, gacha box and
/// reward texts, and not-ready messages.
/// </summary>
public static class TranslationID
{
    /// <summary>
    /// As const ints, these numbers are copied into every caller at compile time, so changing one
    /// requires recompiling all code that uses it.
    /// </summary>
    public const int Language_Name = 0;
    public const int Tutorial_AvatarBtn = 1;
    public const int Tutorial_StoryLevelModeBtn = 2;
    public const int Tutorial_StoryLevelNode1 = 3;
    public const int Tutorial_StoryLevelBeginBtn = 4;
    public const int Payment_Format_CurrencySymbl = 5;
    public const int Payment_Format_NoDesc = 6;
    public const int Revive_Payment_Format = 7;
    public const int Character_Collection_TipText = 8;
    public const int Character_Payment_TipText = 9;
    public const int Character_Payment_Diamond = 10;
    public const int Character_Payment_NotEnough = 11;
    public const int Character_Payment_PriceFormat = 12;
    public const int Shop_FreeDiamond = 13;
    public const int Statistic_FreeDiamond_NextText = 14;
    public const int Statistic_FreeDiamond_RewardFormat = 15;
    public const int Statistic_FreeDiamond_Text = 16;
    public const int Statistic_OpenNormal_Text = 17;
    public const int Statistic_OpenAdvance_Text = 18;
    public const int Statistic_Mission_OpenNormal_Text = 19;
    public const int Statistic_Mission_OpenAdvance_Text = 20;
    public const int Gachabox_NewAvatar = 21;
    public const int Gachabox_NewTail = 22;
    public const int Gachabox_NewRoad = 23;
    public const int AdGachabox_FreeCount = 24;
    public const int AdGachabox_NoCanCount = 25;
    public const int AdGachabox_PaymentDescription = 26;
    /// <summary>
    /// Keys must stay unique, or two texts would resolve to the same entry.
    /// </summary>
    public const int LevelReward_Format = 27;
    public const int DailyReward_AlreadyClaim = 28;
    public const int ViewAdResult_NotReady = 29;
    /// <summary>
    /// The last key is 30; a new text would take 31 unless keys are renumbered.
    /// </summary>
    public const int Store_NotReady = 30;
}
