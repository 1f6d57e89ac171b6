using System.Linq;
using Gravity.DataBinding;
using Gravity.ShootArrow;
using UnityEngine;
using Xunit;

public class GachaBoxViewModelServerTests
{
    // Opening a box asks the server, whose reply comes back as the box's cards: the currency card
    // first, then the rewards drawn from the box's pool in the shipped data.
    [Fact]
    public void AnOpenedBoxComesBackFromTheServerAsCards()
    {
        using var net = new NetScene();
        net.Connect();
        TestScene.Build("Bindings", go => go.AddComponent<BindingManager>());
        TestScene.Build("Screens", go => go.AddComponent<ScreenManagerEx>());
        var cards = new GameObject("Cards").transform;
        for (int i = 0; i < 4; i++) new GameObject("Card").AddComponent<DataContext>().transform.SetParent(cards, false);
        GachaBoxViewModel gacha = null;
        TestScene.Build("Gacha", go => (gacha = go.AddComponent<GachaBoxViewModel>()).childParent = cards);
        Engine.Step(0.02f);
        gacha.OpenGachaBox(null, "Wood");
        Assert.True(NetScene.Until(() => gacha.RewardCount > 0));
        var ids = cards.GetComponentsInChildren<DataContext>().Select(c => (c.Source as GachaBoxItemModel)?.ItemID).ToArray();
        Assert.Equal("1", ids[0]);
        Assert.All(ids[1..3], id => Assert.Contains(id, new[] { "2", "3", "4" }));
        Assert.Equal((3, null), (gacha.RewardCount, ids[3]));
    }
}
