/*
 * Checks what AvatarItemModel derives from its item data, from the shared mission table and from
 * the CharacterItem message, and that selecting the equipped character asks nothing of the server.
 * Language and the mission table are shared state, and the test changes both.
 */
using System.Collections.Generic;
using Gravity.ShootArrow;
using Xunit;

public class AvatarItemModelTests
{
    [Fact]
    public void OwnershipMissionAndPriceTextFollowTheMessagesAndTheLanguage()
    {
        Localization.Instance.Language = Language.ENU;
        var data = new CharacterItemData
        {
            ItemID = "7", ItemType = ItemType.Character, UnlockType = CharacterUnlockType.Collection, MissionID = 1,
            Payment = new Payment { Currency = CurrencyType.Gold, Price = 25 },
        };
        var model = new AvatarItemModel(data);
        Assert.False(model.IsOwn);
        // The shared table has no mission 1 yet, so the model has no mission to show.
        Assert.Null(model.AvatarMission);
        Assert.Equal("Price: <quad name=Icon_Gold size=40 />25", model.PaymentFormat);
        Localization.Instance.Language = Language.CHS;
        // PaymentFormat follows the current language on each read, so the switch shows at once
        // without touching the model.
        Assert.Equal("价格：<quad name=Icon_Gold size=40 />25", model.PaymentFormat);

        var missions = GameStateManager.Instance.StateMsg.AvatarMissions;
        missions[1] = new MissionMessage { MissionID = 1, State = MissionState.Completed };
        try
        {
            Assert.True(model.AvatarMission.CanClaim);
        }
        finally
        {
            // The table is shared across tests, so the entry is removed even if the assertion
            // fails.
            missions.Remove(1);
        }

        var changed = new List<string>();
        model.PropertyChanged += (sender, name) => changed.Add(name);
        var item = new CharacterItem { ItemID = "7" };
        model.SetAvaterItemMsg(item);
        item.IsNewFlag = true;
        Assert.True(model.IsOwn);
        Assert.True(model.IsNewFlag);
        // Taking the message raises one change with a null name, meaning every property; setting
        // IsNewFlag on the message afterwards raises IsNewFlag on the model.
        Assert.Equal(new[] { null, "IsNewFlag" }, changed);

        // Selecting the equipped character asks the server nothing.
        model.IsEquiped = true;
        model.SelectedCommand.Execute();
        // ClickCount stays 0 because an equipped character is not sent to the server.
        Assert.Equal(0, model.ClickCount);
    }
}
