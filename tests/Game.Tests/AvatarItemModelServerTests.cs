/*
 * Drives two AvatarItemModel instances against a connected NetScene and collects the server's
 * replies through ClientService events. GameStateManager and ClientService are shared singletons,
 * so the test adds mission 7 and its two handlers itself and removes them in finally, whatever the
 * outcome. The using declaration disposes the scene when the test ends.
 */
using System;
using System.Collections.Generic;
using Gravity.ShootArrow;
using Xunit;

public class AvatarItemModelServerTests
{
    // An owned character is selected through the server; a collected one not yet owned is claimed
    // (bought) through it once its mission is complete, and not before.
    [Fact]
    public void SelectsAnOwnedCharacterAndClaimsACollectedOneOnceItsMissionIsComplete()
    {
        using var net = new NetScene();
        net.Connect();
        var replies = new List<string>();
        Action<SelectionResult, ItemType, string> selected = (r, t, id) => replies.Add($"{r} select {t} {id}");
        Action<InventoryResult, ItemType, string> bought = (r, t, id) => replies.Add($"{r} buy {t} {id}");
        ClientService.Instance.ReplySelectCharacterEvent += selected;
        ClientService.Instance.ReplyBuyItemEvent += bought;
        var mission = new MissionMessage { MissionID = 7 };
        GameStateManager.Instance.StateMsg.AvatarMissions[7] = mission;
        try
        {
            var owned = new AvatarItemModel(new CharacterItemData { ItemType = ItemType.Character, ItemID = "a" });
            owned.SetAvaterItemMsg(new CharacterItem { ItemID = "a" });
            var collected = new AvatarItemModel(new CharacterItemData
            {
                ItemType = ItemType.Character, ItemID = "b", UnlockType = CharacterUnlockType.Collection, MissionID = 7,
            });
            // This click comes before mission 7 is complete, so no request goes out, which the
            // exact two-reply list below confirms.
            collected.SelectedCommand.Execute();
            owned.SelectedCommand.Execute();
            mission.State = MissionState.Completed;
            collected.SelectedCommand.Execute();
            // Until waits for both replies, and the list must still hold exactly those two after a
            // further 0.1 s run.
            Assert.True(NetScene.Until(() => replies.Count == 2));
            TestScene.Run(0.1f);
            Assert.Equal(new[] { "Success select Character a", "Success buy Character b" }, replies);
            // Only the owned model's one select is counted on it.
            Assert.Equal(1, owned.ClickCount);
        }
        finally
        {
            GameStateManager.Instance.StateMsg.AvatarMissions.Remove(7);
            ClientService.Instance.ReplySelectCharacterEvent -= selected;
            ClientService.Instance.ReplyBuyItemEvent -= bought;
        }
    }
}
