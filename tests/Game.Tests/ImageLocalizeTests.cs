using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ImageLocalizeTests
{
    [Fact]
    public void ShowsTheCurrentLanguagesSpriteAndKeepsItForAnUnknownName()
    {
        Engine.Reset();
        Localization.Instance.Language = Language.CHS;
        var go = new GameObject("Logo");
        go.SetActive(false);
        var localize = go.AddComponent<ImageLocalize>();
        localize.spriteName = "Logo";
        go.SetActive(true);
        Engine.Step(0.02f);
        var image = go.GetComponent<Image>();
        Assert.Same(Resources.Load<Sprite>("Localization/CHS/Logo"), image.sprite);

        Localization.Instance.Language = Language.ENU;
        Assert.Same(Resources.Load<Sprite>("Localization/ENU/Logo"), image.sprite);

        localize.spriteName = "NoSuchSprite";
        Localization.Instance.Language = Language.CHS;
        Assert.Same(Resources.Load<Sprite>("Localization/ENU/Logo"), image.sprite);
        Object.Destroy(go);
        Engine.Step(0.02f);
    }
}
