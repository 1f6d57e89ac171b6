/*
 * Shows one gacha box reward as a bindable view model for a card that plays a Spine "Start"
 * animation, flips with "FanPai" when selected, and then reveals its reward. The constructor reads
 * a NewGachaBoxConfig, fills the name and icon for currencies, and holds the reveal values in tmp
 * fields. Spine completion callbacks drive the sequence: finishing "Start" lets SelectCommand run,
 * and SelectCommandHandle switches to "FanPai". Finishing "FanPai" shows the content, calls
 * ShowDetailAction and then the optional callback. Destory removes the Spine handler that the
 * constructor adds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Gravity.DataBinding;
using Gravity.ShootArrow;
using Spine;
using DG.Tweening;

public class GachaBoxItemModel : BindableObject
{
    public enum RewardType
    {
        None,
        Gold,
        Diamond,
        White, //装备白
        Green, //装备绿
        Purple, //装备紫
        Blue, //装备蓝
        Yellow, //装备金
    }

    public enum NumType
    {
        None,
        Equipment,
        Currency,
    }

    /// <summary>
    /// This is the config the item was built from, and Count and ConvertSoulCount read straight
    /// from it.
    /// </summary>
    private NewGachaBoxConfig nestData;
    public NewGachaBoxConfig NestData
    {
        get { return nestData; }
    }

    public string ItemID { get; set; }

    private bool isCurrency;
    /// <summary>
    /// These values stay out of the bound properties until ShowDetail turns true, so bound views
    /// keep their defaults while the card is face down.
    /// </summary>
    private string tmpFxColor;
    private RewardType tmpRewardType;
    /// <summary>
    /// Only PlayEffectAudio reads this, and it is set alongside tmpRewardType for Gold and Diamond.
    /// </summary>
    private RewardType tmpType;
    private NumType tmpNumType;
    private UnityAction<GachaBoxItemModel> callback;
    /// <summary>
    /// Set when the "Start" animation completes, this is what CanSelected returns.
    /// </summary>
    private bool isStartOver;

    private AnimatorTrigger showDetailTrigger = new AnimatorTrigger();
    public AnimatorTrigger ShowDetailTrigger
    {
        get { return showDetailTrigger; }
        set { SetProperty(ref showDetailTrigger, value); }
    }

    private AnimatorTrigger showTrigger = new AnimatorTrigger();
    public AnimatorTrigger ShowTrigger
    {
        get { return showTrigger; }
        set { SetProperty(ref showTrigger, value); }
    }

    string fxColor;
    public string FxColor
    {
        get { return fxColor; }
        set { SetProperty(ref fxColor, value); }
    }

    string rewardName;
    public string RewardName
    {
        get { return rewardName; }
        set { SetProperty(ref rewardName, value); }
    }

    string rewardIconName;
    public string RewardIconName
    {
        get { return rewardIconName; }
        set { SetProperty(ref rewardIconName, value); }
    }

    bool convertToSoul;
    public bool ConvertToSoul
    {
        get { return convertToSoul; }
        set { SetProperty(ref convertToSoul, value); }
    }

    bool showDetail;
    public bool ShowDetail
    {
        get { return showDetail; }
        set
        {
            // Turning the reveal on copies the color and number type at once, but it copies the
            // reward type only after a 0.1 second DOTween delay. Setting false leaves the values
            // already revealed in place.
            if (value == true)
            {
                FxColor = tmpFxColor;
                CurNumType = tmpNumType;
                var seq = DOTween.Sequence();
                seq.AppendInterval(0.1f);
                seq.AppendCallback(() => { CurRewardType = tmpRewardType; });
                
            }
            // IsConvertSoulCount is notified only when SetProperty reports a change to showDetail.
            if(SetProperty(ref showDetail, value))
                NotifyPropertyChanged("IsConvertSoulCount");
        }
    }

    public int Count
    {
        get { return nestData.Count; }
    }

    public int ConvertSoulCount
    {
        get { return nestData.ReturnSoulCount; }
    }

    public RewardType CurRewardType
    {
        get { return curRewardType; }
        set { SetProperty(ref curRewardType, value); }
    }
    private RewardType curRewardType;

    public NumType CurNumType
    {
        get { return curNumType; }
        set { SetProperty(ref curNumType, value); }
    }
    private NumType curNumType;

    bool isEquipment;
    public bool IsEquipment
    {
        get { return isEquipment; }
        set { SetProperty(ref isEquipment, value); }
    }

    private string spineAnimationName = "Start";
    public string SpineAnimationName
    {
        get { return spineAnimationName; }
        set { SetProperty(ref spineAnimationName, value); }
    }

    private Spine.AnimationState.TrackEntryDelegate spineCallBack;
    public Spine.AnimationState.TrackEntryDelegate SpineCallBack
    {
        get { return spineCallBack; }
        set { SetProperty(ref spineCallBack, value); }
    }

    bool isShowContent;
    public bool IsShowContent
    {
        get { return isShowContent; }
        set { SetProperty(ref isShowContent, value); }
    }

    bool isShowBackEffect;
    public bool IsShowBackEffect
    {
        get { return isShowBackEffect; }
        set { SetProperty(ref isShowBackEffect, value); }
    }

    private BooleanEvent triggerEvent = new BooleanEvent();
    public BooleanEvent TriggerEvent
    {
        get { return triggerEvent; }
        set { SetProperty(ref triggerEvent, value); }
    }

    public int FlyCount { get { return 10; } }

    UIItemFlyManager.TargetType flyItemType;
    public UIItemFlyManager.TargetType FlyItemType
    {
        get { return flyItemType; }
        set { SetProperty(ref flyItemType, value); }
    }

    bool flyDown;
    public bool FlyDown
    {
        get { return flyDown; }
        set
        {
            if (SetProperty(ref flyDown, value) == true)
            {

            }
        }
    }

    public ICommand SelectCommand { get; set; }
    public ICommand FanPaiCommand { get; set; }

    public GachaBoxItemModel(NewGachaBoxConfig gachaBoxData, UnityAction<GachaBoxItemModel> _callback = null)
    {
        ItemID = gachaBoxData.ItemID;
        nestData = gachaBoxData;
        callback = _callback;
        isCurrency = false;
        // Only Gold and Diamond currencies set reward types; equipment items and other currencies
        // keep None. Any item but a currency is shown as white equipment with no name or icon.
        var type = gachaBoxData.ItemRef.ItemType;
        if (type == ItemType.Currency)
        {
            var currencyItem = GameDataSet.Instance.GetCurrencyItemData(gachaBoxData.ItemRef.ItemID);
            RewardName = currencyItem.Name;
            RewardIconName = currencyItem.IconName;
            var currency = currencyItem.CurrencyType;
            switch (currency)
            {
                case CurrencyType.Gold:
                    tmpRewardType = RewardType.Gold;
                    // Only Gold sets FlyItemType, and Diamond leaves it at the enum's default
                    // value.
                    FlyItemType = UIItemFlyManager.TargetType.GoldReward;
                    tmpType = GachaBoxItemModel.RewardType.Gold;
                    break;
                case CurrencyType.Diamond:
                    tmpRewardType = RewardType.Diamond;
                    tmpType = GachaBoxItemModel.RewardType.Diamond;
                    break;
            }
            isCurrency = true;
        }

        IsEquipment = !isCurrency;
        // Every item reveals the White color string, whatever its item type.
        tmpFxColor = EquipmentQuality.White.ToString();
        tmpNumType = isCurrency ? NumType.Currency : NumType.Equipment;
        // Runs the setter with false, so the reveal branch is skipped.
        ShowDetail = false;
        // CanSelected returns false until the "Start" animation has finished.
        SelectCommand = new RelayCommand(SelectCommandHandle, CanSelected);
        // spineCallBack starts null, so this assigns the handler directly to the field, and no
        // property change is raised for SpineCallBack.
        spineCallBack += AnimCompleteCB;
    }

    public void Destory()
    {
        spineCallBack -= AnimCompleteCB;
    }

    void AnimCompleteCB(Spine.TrackEntry trackEntry)
    {
        // Names are compared exactly, and completions of any other animation are ignored.
        if (trackEntry.Animation.name.Equals("Start") == true)
        {
            isStartOver = true;
            IsShowBackEffect = true;
            return;
        }
        if (trackEntry.Animation.name.Equals("FanPai") == true)
        {
            // Content is shown and detail is revealed before the callback runs, so the callback
            // sees ShowDetail already true.
            IsShowContent = true;
            ShowDetailAction();
            if (callback != null)
                callback(this);
        }
    }

    bool CanSelected()
    {
        return isStartOver;
    }

    void SelectCommandHandle()
    {
        // Switching to "FanPai" starts the flip; its completion drives the reveal in
        // AnimCompleteCB.
        SpineAnimationName = "FanPai";
        IsShowBackEffect = false;
    }

    public void ShowDetailAction()
    {
        // This guard makes the reveal run only once, even if FanPai completes again or the method
        // is called directly.
        if (showDetail)
            return;
        ShowDetail = true;
        if (isCurrency)
        {
            // For currencies, TriggerEvent fires with true 0.5 seconds after the reveal, which is
            // later than the 0.1 second reward-type change.
            Sequence triggerSeq = DOTween.Sequence();
            triggerSeq.AppendInterval(0.5f);
            triggerSeq.AppendCallback(delegate
            {
                TriggerEvent.Invoke(true);
            });
        }
        PlayEffectAudio();
    }

    void PlayEffectAudio()
    {
        var audioName = string.Empty;
        switch (tmpType)
        {
            case RewardType.White:

                break;

            default:

                break;
        }
        GameAudioManager.Instance.PlaySingleAudio(audioName, false);
    }

    private const string CurrencyFormatter = "<color=\"#00000000\"><quad name={0} size=50 /></color>{1}";
}
