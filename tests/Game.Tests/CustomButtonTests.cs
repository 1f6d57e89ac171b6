/*
 * Runs a CustomButton through a simulated tap and checks which of its five events fire, and in
 * what order. All five fire while it is interactable, all but click when it is not, and none once
 * its GameObject is inactive.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CustomButtonTests
{
    [Fact]
    public void TapRaisesEnterPressReleaseClickExitAndClickOnlyWhileInteractable()
    {
        Engine.Reset();
        CustomButton button = null;
        TestScene.Build("button", go => button = go.AddComponent<CustomButton>());
        var log = new List<string>();
        button.onPointerEnter.AddListener(() => log.Add("enter"));
        button.onPress.AddListener(() => log.Add("press"));
        button.onPressRelease.AddListener(() => log.Add("release"));
        button.onClick.AddListener(() => log.Add("click"));
        button.onPointerExit.AddListener(() => log.Add("exit"));

        button.Press();
        Assert.Equal(new[] { "enter", "press", "release", "click", "exit" }, log);

        log.Clear();
        button.interactable = false;
        button.Press();
        Assert.Equal(new[] { "enter", "press", "release", "exit" }, log);

        log.Clear();
        // On an inactive GameObject, Press raises nothing at all, not even enter and exit.
        button.gameObject.SetActive(false);
        button.Press();
        Assert.Empty(log);
    }
}
