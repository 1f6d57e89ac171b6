/*
 * Checks that EmojiEffect adds one child image, named "Emoji_" plus the sprite name, for each quad
 * tag whose name is in its sprite table. A tag it cannot find logs "Invalid sprite name" and is
 * skipped.
 */
using Gravity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EmojiEffectTests
{
    [Fact]
    public void PlacesAnImageForEachKnownEmojiTagAndSkipsAnUnknownOne()
    {
        Engine.Reset();
        const string quad = "<color=\"#00000000\"><quad name={0} size=20 /></color>";
        var text = TestScene.Build("Text", go =>
        {
            go.AddComponent<EmojiEffect>().spriteTable = new SpriteTable { sprites = { Resources.Load<Sprite>("smile") } };
            go.GetComponent<Text>().text = string.Format(quad, "frown") + "ok" + string.Format(quad, "smile");
        });
        var log = TestScene.Logged(() => TestScene.Run(0.1f));
        Assert.Contains("Invalid sprite name frown", log);
        Assert.Equal(1, text.transform.childCount);
        Assert.Equal("Emoji_smile", text.transform.GetChild(0).name);
    }
}
