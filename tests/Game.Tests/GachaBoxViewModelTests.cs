/*
 * Walks GachaBoxViewModel through a full purchase. Too little gold gives the second message box
 * instead of a request, while enough gold queues one request. The open reply fills the cards, with
 * the currency card first. Cards are listed after a reveal delay, each can be picked after its
 * Start animation, and confirming clears them and leaves the screen state. The live server service
 * and the player's gold are restored in finally.
 */
using System.Collections.Generic;
using System.Linq;
using Gravity.DataBinding;
using Gravity.ShootArrow;
using UnityEngine;
using Xunit;
using static GachaBoxViewModel;

public class GachaBoxViewModelTests
{
    [Fact]
    public void BuysABoxThenRevealsGrantsAndShowsItsCardsAndGoesBack()
    {
        Engine.Reset();
        var boxes = UiScene.Boxes(messageBoxName);
        var screens = UiScene.Add<ScreenManagerEx>();
        UiScene.Audio(1f);
        var cards = new GameObject("Cards").transform;
        for (int i = 0; i < 3; i++) new GameObject("Card").AddComponent<DataContext>().transform.SetParent(cards, false);
        var gacha = UiScene.Add<GachaBoxViewModel>(g => g.childParent = cards);
        int exits = 0;
        // Counts exits from GachaBoxMenu, which the final confirm causes exactly once.
        screens.RegisterStateEvent("GachaBoxMenu", null, () => exits++);
        Engine.Step(0.02f);
        var service = ClientService.Instance;
        var (server, player) = (service.ServerService, PlayerCharacter.Instance.PlayerMsg);
        // The wrapper built over null replaces the live server service, so a buy request only
        // lands in its queue.
        var (gold, wrapper) = (player.Gold, new ServerServiceWrapper(null));
        service.ServerService = wrapper;
        try
        {
            // At 5 gold, confirming the first box leads to the second message. At 10 gold, the
            // same steps queue one request.
            player.Gold = 5;
            gacha.BuyGachaBox.Execute();
            Assert.Equal("箱子", boxes.MessageText);
            boxes.YesCommand.Execute();
            Assert.Equal("金币不足", boxes.MessageText);
            boxes.YesCommand.Execute();
            Assert.False(boxes.IsOpen(messageBoxName));
            player.Gold = 10;
            gacha.BuyGachaBox.Execute();
            boxes.YesCommand.Execute();
            Assert.Single(wrapper.GetQueue());

            screens.PushState("GachaBoxMenu");
            // The rewards 2 and 4 plus the currency card give a RewardCount of 3, with card "1"
            // first.
            service.RaiseReplyOpenGachaBoxEvent(GachaboxResult.Success, new GachaReplyMessage { rarityGachaBoxID = "Wood", rewards = new List<string> { "2", "4" } });
            Assert.Equal((3, GachaPanelState.GachaBoxAnim), (gacha.RewardCount, gacha.CurrentPanelState));
            Assert.Equal("1", ((GachaBoxItemModel)cards.GetChild(0).GetComponent<DataContext>().Source).ItemID);
            gacha.OpenBoxAnimEnd();
            // 0.2 s after the box animation ends, the list is still empty. By 0.3 s, all three
            // cards are listed.
            TestScene.Run(0.2f);
            Assert.Empty(gacha.GachaBoxList);
            TestScene.Run(0.1f);
            Assert.Equal(new[] { "1", "2", "4" }, gacha.GachaBoxList.Select(c => c.ItemID));

            var card = gacha.GachaBoxList[1];
            // A card can be picked once its Start animation is over; picking it flips it.
            var spine = new Spine.AnimationState();
            Assert.False(card.SelectCommand.CanExecute());
            card.SpineCallBack(spine.SetAnimation("Start", 0));
            Assert.True(card.SelectCommand.CanExecute());
            card.SelectCommand.Execute();
            Assert.Equal("FanPai", card.SpineAnimationName);
            card.SpineCallBack(spine.SetAnimation("FanPai", 0));
            Assert.True(card.ShowDetail);
            Assert.Equal((false, GachaBoxItemModel.NumType.Currency), (card.IsEquipment, card.CurNumType));
            // A slot holding anything but a currency is revealed as equipment.
            var item = new GachaBoxItemModel(new NewGachaBoxConfig { ItemRef = new ItemReferenceData(ItemType.Character, "Car1") });
            item.ShowDetailAction();
            Assert.Equal((true, GachaBoxItemModel.NumType.Equipment), (item.IsEquipment, item.CurNumType));
            Assert.Equal(110, player.Gold);
            Assert.Equal(GachaPanelState.WaitOpendDetail, gacha.CurrentPanelState);
            // ShowAllGachaReward opens every card at once and moves the panel to DetailAllOpend.
            gacha.ShowAllGachaReward.Execute();
            Assert.True(gacha.GachaBoxList.All(c => c.ShowDetail));
            Assert.Equal(GachaPanelState.DetailAllOpend, gacha.CurrentPanelState);
            gacha.ConfirmDetailCommand.Execute();
            Assert.Equal((GachaPanelState.WaitOpenGachaBox, 1), (gacha.CurrentPanelState, exits));
            Assert.Empty(gacha.GachaBoxList);
        }
        finally
        {
            (service.ServerService, player.Gold) = (server, gold);
        }
    }
}
