/*
 * Checks ButtonBinder against a command found through the parent DataContext. A plain binder runs
 * the command on a Button click and mirrors CanExecute into interactable. A pressInput binder runs
 * it from CustomButton.onPress. Nothing runs when the command cannot execute or when the context
 * is cleared.
 */
using Gravity.DataBinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ButtonBinderTests
{
    [Fact]
    public void RunsTheCommandWhenItCanAndKeepsInteractableInStep()
    {
        Engine.Reset();
        int runs = 0;
        bool allowed = true;
        var model = new PanelModel { Command = new RelayCommand(() => runs++, () => allowed) };
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        Button button = null;
        CustomButton pressButton = null;
        TestScene.Build("Click", go =>
        {
            go.AddComponent<ButtonBinder>().path = "Command";
            // The Button is read here but never added, so it comes with the ButtonBinder.
            button = go.GetComponent<Button>();
        }, panel.transform);
        TestScene.Build("Press", go =>
        {
            pressButton = go.AddComponent<CustomButton>();
            var binder = go.AddComponent<ButtonBinder>();
            binder.path = "Command";
            binder.pressInput = true;
        }, panel.transform);
        Engine.Step(0.02f);

        button.Press();
        pressButton.onPress.Invoke();
        Assert.Equal(2, runs);

        allowed = false;
        // interactable only changes after a frame step, so the binder picks up CanExecute while
        // stepping.
        Engine.Step(0.02f);
        Assert.False(button.interactable);
        pressButton.onPress.Invoke();
        Assert.Equal(2, runs);

        allowed = true;
        Engine.Step(0.02f);
        Assert.True(button.interactable);
        panel.GetComponent<DataContext>().Source = null;
        button.Press();
        Assert.Equal(2, runs);
    }
}
