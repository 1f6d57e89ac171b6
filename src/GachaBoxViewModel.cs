/*
 * Drives the gacha box screen through the GachaPanelState flow and exposes its state to data
 * binding. OpenGachaBox pushes the GachaBoxMenu screen state and sends the open request to the
 * server after a short delay. A Success reply builds a staging list: one currency item first, then
 * one item per reward, each bound by position to a DataContext under childParent. Once the open
 * animation ends, OpenBoxAnimEnd arms a timer in Update. When the timer runs out, OpenBox copies
 * the staged items into the bound GachaBoxList. Clicking items grants them, and ConfirmDetail or
 * BackCommand pops the screen state.
 */
using DG.Tweening;
using Gravity;
using Gravity.DataBinding;
using Gravity.GameEvent;
using Gravity.ShootArrow;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class GachaBoxViewModel : BindableMonoBehaviour
{
    /// <summary>
    /// Flow: WaitOpenGachaBox, then GachaBoxAnim on a Success reply, then WaitOpendDetail in
    /// OpenBox, then DetailAllOpend once every reward is shown. ConfirmDetail and EnterPanel return
    /// to WaitOpenGachaBox.
    /// </summary>
    public enum GachaPanelState
    {
        WaitOpenGachaBox = default,
        GachaBoxAnim = 1,
        WaitOpendDetail = 2,
        DetailAllOpend = 3,
    }

    /// <summary>
    /// Delay in seconds from OpenBoxAnimEnd until OpenBox shows the rewards. It is read once in
    /// Start to build the timer, so changing it later has no effect.
    /// </summary>
    public float viewDetailItemDelayTime = 0.25f;

    public enum GachaBoxType
    {
        Wood = default,
        Iron = 1,
        Tin = 2,
        Gold = 3,
        Diamond = 4,
        Royal = 5,
    }
    public const string bindName = "GachaBoxViewModel";
    public const string messageBoxName = "GachaBoxMessageBox";

    private const string CurrencyFormatter = "<color=\"#00000000\"><quad name={0} size=50 /></color>{1}";

    private float currentTotalSoul;

    public GachaBoxType CurGachaBoxType
    {
        get { return curGachaBoxType; }
        set { SetProperty(ref curGachaBoxType, value, "CurGachaBoxType"); }
    }

    public float CurrentTotalSoul
    {
        get { return currentTotalSoul; }
        set { SetProperty(ref currentTotalSoul, value, "CurrentTotalSoul"); }
    }

    private AnimatorTrigger openBoxTrigger = new AnimatorTrigger();
    public AnimatorTrigger OpenBoxTrigger
    {
        get { return openBoxTrigger; }
        set { SetProperty(ref openBoxTrigger, value, "OpenBoxTrigger"); }
    }

    private AnimatorTrigger closeBoxTrigger = new AnimatorTrigger();
    public AnimatorTrigger CloseBoxTrigger
    {
        get { return closeBoxTrigger; }
        set { SetProperty(ref closeBoxTrigger, value, "CloseBoxTrigger"); }
    }

    private AnimatorTrigger randomToJumpTrigger = new AnimatorTrigger();
    public AnimatorTrigger RandomToJumpTrigger
    {
        get { return randomToJumpTrigger; }
        set { SetProperty(ref randomToJumpTrigger, value, "RandomToJumpTrigger"); }
    }
    
    private int gachaBoxPrice;

    private ObservableList<GachaBoxItemModel> gachaBoxList;

    public ObservableList<GachaBoxItemModel> GachaBoxList
    {
        get { return gachaBoxList; }
        set { SetProperty(ref gachaBoxList, value, "GachaBoxList"); }
    }

    /// <summary>
    /// Staging list filled by the reply handler. Its items reach the bound GachaBoxList only
    /// through OpenBox, so rewards stay hidden until the animation has ended and the delay has run.
    /// </summary>
    private List<GachaBoxItemModel> shadowGachaBoxList;

    private GachaPanelState currentPanelState;

    public GachaPanelState CurrentPanelState
    {
        get { return currentPanelState; }
        set
        {
            SetProperty(ref currentPanelState, value, "CurrentPanelState");
        }
    }


    public Transform childParent;

    private int rewardCount;

    private bool isOpening = false;

    public ICommand BackCommand { get; set; }
    public ICommand BuyGachaBox { get; set; }
    public ICommand ShowAllGachaReward { get; set; }
    public ICommand ConfirmDetailCommand { get; set; }

    public ICommand OpenGachaBoxCommand { get; set; }


    public int RewardCount
    {
        get { return rewardCount; }
        set { SetProperty(ref rewardCount, value, "RewardCount"); }
    }

    public bool IsOpening
    {
        get { return isOpening; }
        set { SetProperty(ref isOpening, value, "IsOpening"); }
    }

    private Timer timer;

    /// <summary>
    /// Set by OpenBoxAnimEnd and cleared by OpenBox. While it is false, Update does not advance the
    /// timer.
    /// </summary>
    private bool viewDetailFlag;
    void Start()
    {
        timer = new Timer(viewDetailItemDelayTime, false);
        viewDetailFlag = false;

        gachaBoxList = new ObservableList<GachaBoxItemModel>();
        shadowGachaBoxList = new List<GachaBoxItemModel>();
        // Compared with PlayerCharacter.Instance.Gold in BuyGachaBoxCallBack.
        gachaBoxPrice = 10;

        BackCommand = new RelayCommand(BackCommandHandle);
        BuyGachaBox = new RelayCommand(BuyGachaBoxAction);
        ShowAllGachaReward = new RelayCommand(ShowAllGachaRewardAction);

        ConfirmDetailCommand = new RelayCommand(ConfirmDetail);

        OpenGachaBoxCommand = new RelayCommand(OpenGachaBoxCommandHandle);

        // Unsubscribed in OnDestroy.
        ClientService.Instance.ReplyOpenGachaBoxEvent += Instance_ReplyOpenGachaBoxEvent;
        ScreenManagerEx.Instance.RegisterStateEvent("GachaBoxMenu", EnterPanel, ExitPanel);

        BindingManager.Instance.AddSource(this, bindName);

    }

    private static GachaBoxViewModel instance;

    /// <summary>
    /// Awake sets the instance and OnDisable clears it. After a disable, the next access searches
    /// again with FindObjectOfType, and it logs and returns null if no object is found.
    /// </summary>
    public static GachaBoxViewModel Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(GachaBoxViewModel)) as GachaBoxViewModel;
                if (!instance)
                {
                    Debug.Log("Can not find GachaBoxViewModel instance");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    GachaBoxType curGachaBoxType;

    public void OpenGachaBox(ShopItemData shopItemData, string gachaBoxID)
    {
        NewGachaBoxRarityConfig gachaBox = GameDataSet.Instance.GetGachaBoxRarityItemData(gachaBoxID);
        CurGachaBoxType = gachaBox.gachaBoxType;

        // The state is pushed before the request. A Success reply sets GachaBoxAnim, and
        // EnterPanel would put it back to WaitOpenGachaBox if it ran after the reply.
        ScreenManagerEx.Instance.PushState("GachaBoxMenu");
        Utils.DelayCallBack(() =>
        {
            ClientService.Instance.ServerService.OpenGachaBox(shopItemData, gachaBoxID);
        }, 0.1f);

    }

    void Update()
    {
        if (!viewDetailFlag)
        {
            return;
        }
        timer.Update();

        // OpenBox clears viewDetailFlag, so it runs once per OpenBoxAnimEnd call, about 0.25 s
        // later with the default delay.
        if (timer.IsEnd)
        {
            timer.Reset();
            OpenBox();
        }
    }
    private void OnDisable()
    {
        instance = null;
    }

    void OnDestroy()
    {
        ClientService.Instance.ReplyOpenGachaBoxEvent -= Instance_ReplyOpenGachaBoxEvent;
        BindingManager.Instance.RemoveSource(this);
    }

    /// <summary>
    /// NotEnoughMoney only shows a toast, and any other result besides Success is ignored. On
    /// Success the state moves to GachaBoxAnim and the staging list is rebuilt from scratch.
    /// </summary>
    private void Instance_ReplyOpenGachaBoxEvent(GachaboxResult result, GachaReplyMessage message)
    {
        if (result == GachaboxResult.NotEnoughMoney)
        {
            ToastViewModel.Instance.ShowText("没有足够多的金币", false);
        }
        else if(result == GachaboxResult.Success)
        {
            CurrentPanelState = GachaPanelState.GachaBoxAnim;

            int shadowGachaBoxListCount = shadowGachaBoxList.Count;

            for (int i = 0; i < shadowGachaBoxListCount; i++)
            {
                shadowGachaBoxList[i] = null;
            }
            shadowGachaBoxList.Clear();

            GameDataSet gameDataSet = GameDataSet.Instance;

            NewGachaBoxRarityConfig rarityData = gameDataSet.GetGachaBoxRarityItemData(message.rarityGachaBoxID);
            // The currency item always comes first. A box whose currency is Diamond uses item
            // config "0", and any other currency uses "1".
            string gachaBoxId = rarityData.CurrencyType == CurrencyType.Diamond ? "0" : "1";

            NewGachaBoxConfig currencyConfig = gameDataSet.GetGachaBoxItemData(gachaBoxId);
            // For Diamond the count is the integer from RangeValue2Int on Amount. Otherwise it is
            // that integer times 500, so 3 gives 1500.
            currencyConfig.Count = rarityData.CurrencyType == CurrencyType.Diamond ? rarityData.Amount.RangeValue2Int() : rarityData.Amount.RangeValue2Int() * 500;
            GachaBoxItemModel currencyItem = new GachaBoxItemModel(currencyConfig, delegate (GachaBoxItemModel model)
            {
                OnSelectItem(model);
            });

            shadowGachaBoxList.Add(currencyItem);
            currencyItem.ShowTrigger.SetTrigger();

            foreach (var reward in message.rewards)
            {
                GachaBoxItemModel gachaBoxItemModel = new GachaBoxItemModel(gameDataSet.GetGachaBoxItemData(reward), delegate (GachaBoxItemModel model)
                {
                    OnSelectItem(model);
                });

                shadowGachaBoxList.Add(gachaBoxItemModel);
                gachaBoxItemModel.ShowTrigger.SetTrigger();
            }

            // The count includes the currency item, so a reply with two rewards gives 3.
            RewardCount = shadowGachaBoxList.Count;

            // Items are matched to DataContexts by position. childParent must hold at least
            // RewardCount DataContext components or the indexing throws, and any extra ones keep
            // their previous Source.
            DataContext[] dataContexts = childParent.GetComponentsInChildren<DataContext>();
            int index = 0;
            foreach (GachaBoxItemModel item in shadowGachaBoxList)
            {
                dataContexts[index].Source = item;
                ++index;
            }
        }
    }

    /// <summary>
    /// Grants the clicked item's NestData through LocalServerService. It then moves to
    /// DetailAllOpend once no item in GachaBoxList still has ShowDetail false, and an empty list
    /// also counts as all opened.
    /// </summary>
    private void OnSelectItem(GachaBoxItemModel gachaRewardItem)
    {
        LocalServerService.Instance.AddByNewGachaBoxConfig(gachaRewardItem.NestData);

        bool hasHiddenItem = false;
        foreach (GachaBoxItemModel item in GachaBoxList)
        {
            if (item.ShowDetail)
            {
                continue;
            }

            hasHiddenItem = true;
            break;
        }

        if (!hasHiddenItem)
        {
            CurrentPanelState = GachaPanelState.DetailAllOpend;
        }
    }

    /// <summary>
    /// Enter callback for GachaBoxMenu. It refreshes the gold display, resets the state, and clears
    /// IsOpening, which nothing else resets.
    /// </summary>
    void EnterPanel()
    {
        RefreshSoulCount();
        CurrentPanelState = GachaPanelState.WaitOpenGachaBox;
        IsOpening = false;
    }

    /// <summary>
    /// Exit callback: sets the Close animation on each bound item and empties GachaBoxList. The
    /// staging list is kept until the next Success reply replaces it.
    /// </summary>
    void ExitPanel()
    {
        foreach (GachaBoxItemModel item in gachaBoxList)
        {
            item.SpineAnimationName = "Close";
        }
        gachaBoxList.Clear();
    }

    void BackCommandHandle()
    {
        ScreenManagerEx.Instance.PopState();
    }

    private void BuyGachaBoxAction()
    {
        MessageBoxManager.MessageBoxArgs messageBoxArgs = new MessageBoxManager.MessageBoxArgs
        {
            messageText = "箱子",
            yesText = "购买并开启",
            resultCallback = BuyGachaBoxCallBack
        };
        MessageBoxManager.Instance.Open(messageBoxName, messageBoxArgs);
    }

    /// <summary>
    /// Reveals every bound item at once and sets DetailAllOpend directly, without the per-item
    /// check in OnSelectItem.
    /// </summary>
    private void ShowAllGachaRewardAction()
    {
        foreach (GachaBoxItemModel item in gachaBoxList)
        {
            item.ShowDetailAction();
        }

        CurrentPanelState = GachaPanelState.DetailAllOpend;
    }

    private void OpenGachaBoxCommandHandle()
    {
        openBoxTrigger.SetTrigger();
        IsOpening = true;
    }

    /// <summary>
    /// The state is reset and the close animation triggered before the list is emptied and the
    /// screen state is popped.
    /// </summary>
    private void ConfirmDetail()
    {
        CurrentPanelState = GachaPanelState.WaitOpenGachaBox;

        CloseBoxTrigger.SetTrigger();
        gachaBoxList.Clear();
        ScreenManagerEx.Instance.PopState();
    }

    /// <summary>
    /// Only Yes acts. If gachaBoxPrice exceeds the player's gold, a second message box opens under
    /// the same name. Otherwise the request is sent at once, without the delay used in
    /// OpenGachaBox.
    /// </summary>
    private void BuyGachaBoxCallBack(MessageBoxResult result)
    {
        if (result == MessageBoxResult.Yes)
        {
            MessageBoxManager.Instance.ClosePending(messageBoxName, true);
            if (gachaBoxPrice > PlayerCharacter.Instance.Gold)
            {
                MessageBoxManager.MessageBoxArgs messageBoxArgs = new MessageBoxManager.MessageBoxArgs
                {
                    messageText = "金币不足",
                    yesText = "前往购买",
                    resultCallback = SoulNotEnoughMessageBoxCallBack
                };
                MessageBoxManager.Instance.Open(messageBoxName, messageBoxArgs);
            }
            else
            {
                ClientService.Instance.ServerService.OpenGachaBox(null, null);
            }
        }
    }

    private void SoulNotEnoughMessageBoxCallBack(MessageBoxResult result)
    {
        if (result == MessageBoxResult.Yes)
        {
            MessageBoxManager.Instance.ClosePending(messageBoxName, true);
        }
    }

    /// <summary>
    /// Replacing the contents of GachaBoxList with the staged items makes them visible to the
    /// binding and enters WaitOpendDetail.
    /// </summary>
    private void OpenBox()
    {
        viewDetailFlag = false;

        CurrentPanelState = GachaPanelState.WaitOpendDetail;

        gachaBoxList.Clear();
        gachaBoxList.AddRange(shadowGachaBoxList);
    }

    /// <summary>
    /// Entry point for the end of the open animation; it starts the delay that Update counts down.
    /// </summary>
    public void OpenBoxAnimEnd()
    {
        viewDetailFlag = true;
    }

    /// <summary>
    /// Copies the player's gold into the bound CurrentTotalSoul. EnterPanel calls it each time the
    /// screen is entered.
    /// </summary>
    public void RefreshSoulCount()
    {
        CurrentTotalSoul = PlayerCharacter.Instance.Gold;
    }
}
