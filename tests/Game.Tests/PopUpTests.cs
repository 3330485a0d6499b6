// How pop-ups open (PopUpManager, EventDispatcher, AbstractPopUp): through the boot scene's pop-ups.
using UnityEngine;
using Xunit;

public class PopUpTests : GameTest
{
    [Fact]
    public void TheNewestPopUpIsShownOnTheTopLayerAndCannotOpenTwice()
    {
        Start();
        // SplashMenu opens first and Bubbling second, so Bubbling is the newest pop-up; the
        // half-second wait gives its scale-and-alpha opening time to finish before positions are
        // read.
        PopUpManager.Instance.Open("SplashMenu", new PopUpSplashMenuShowEventArgs());
        var loading = new PopUpShowEventArgs();
        loading.popUpAnimation = PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha;
        PopUpManager.Instance.Open("Bubbling", loading);
        Run("wait 0.5");

        GameObject bubbling = Commands.Find("Bubbling");
        Assert.True(bubbling.activeInHierarchy);
        Assert.True(PopUpManager.Instance.isPeek("Bubbling"));
        // Layers count from 0, each 50 units nearer the camera.
        Assert.Equal(-50f, bubbling.transform.localPosition.z);
        // SplashMenu was opened first, so it stays on layer 0.
        Assert.Equal(0f, Commands.Find("SplashMenu").transform.localPosition.z);

        // A second open of a pop-up that is already showing only logs this error; the list of open
        // pop-ups keeps its order and gains no duplicate.
        PopUpManager.Instance.Open("Bubbling", new PopUpShowEventArgs());
        Assert.Contains("PopUp alredy open: Bubbling", Engine.errors);
        Assert.Equal(new[] { "SplashMenu", "Bubbling" }, OpenPopUps());
    }
}
