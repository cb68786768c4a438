/*
 * Drives UIManager, the dialog views, NewbieMask and NewbieGuideManager over the main menu that
 * Host.StartToMenu brings up, and checks their effects in the hierarchy under UIRoot. Dialogs
 * stack over the menu. Whichever view is on top holds a canvas at sorting order 10, and the views
 * below lose theirs. RemoveAllView tears the whole stack down, so a later InitDialog builds a
 * fresh object. NewbieMask shows only the parts its setters touch, and NewbieGuideManager keeps
 * the objects it shows per path until Clear.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// UIManager's stack, GameView Show / Hide, the dialogs, NewbieMask and NewbieGuideManager over the main menu.
/// </summary>
public class ViewTests
{
    [Fact]
    public void DialogsStackOverTheMenuAndAMaskClickHidesThePrompt()
    {
        Host.Fresh();
        Host.StartToMenu();
        GameObject menu = Host.Find("UIRoot/MainUIView");
        var choose = new DialogChooseView();
        // Showing the choose dialog with true deactivates the menu beneath it.
        choose.Show(true);
        Host.Frames(1);
        GameObject chooseRoot = Host.Find("UIRoot/DialogChooseView");
        Assert.False(menu.activeSelf);
        // The view on top carries its own Canvas at sorting order 10.
        Assert.Equal(10, chooseRoot.GetComponent<Canvas>().sortingOrder);
        // This mask does not close its dialog.
        StandIn.Click(Host.Find("UIRoot/DialogChooseView/Mask(Clone)"));
        Assert.True(chooseRoot.activeSelf);

        var prompt = new DialogPromptView();
        // InitDialog shows the prompt by itself, with no separate Show call.
        prompt.InitDialog("Title", "Text", "OK");
        Host.Frames(1);
        Assert.NotNull(Host.Find("UIRoot/DialogPromptView/DialogPrompt(Clone)/Material6"));
        // With the prompt on top, the choose view's Canvas component is removed outright. Clicking
        // the prompt's mask gives order 10 back to it one frame later.
        Assert.Null(chooseRoot.GetComponent<Canvas>());
        StandIn.Click(Host.Find("UIRoot/DialogPromptView/Mask(Clone)"));
        Host.Frames(1);
        Assert.False(prompt.gameObject.activeSelf);
        Assert.Equal(10, chooseRoot.GetComponent<Canvas>().sortingOrder);
        // Hide takes effect at once: the menu is active again without waiting a frame.
        choose.Hide();
        Assert.True(menu.activeSelf);
    }

    [Fact]
    public void OnlyCloseShowsNothingAndRemoveAllViewDestroysRemovedViewsToo()
    {
        Host.Fresh();
        Host.StartToMenu();
        var prompt = new DialogPromptView();
        prompt.InitDialog("Title", "Text", "OK");
        var choose = new DialogChooseView();
        choose.Show(false);
        Host.Frames(1);
        // Hide(true) closes the choose view without showing what lies beneath, so the prompt is
        // left with no Canvas.
        choose.Hide(true);
        Host.Frames(1);
        Assert.Null(prompt.gameObject.GetComponent<Canvas>());
        GameObject old = prompt.gameObject, chooseRoot = choose.gameObject;
        prompt.Hide();
        // The prompt is hidden first, so RemoveAllView is seen destroying a hidden view as well as
        // the shown ones and the menu.
        UIManager.Instance.RemoveAllView();
        Host.Frames(1);
        // Unity's overloaded == reports destroyed objects as null, and the destroy lands only
        // after the frame that was run.
        Assert.True(old == null && chooseRoot == null && GameObject.Find("UIRoot/MainUIView") == null);
        prompt.InitDialog("Title", "Text", "OK");
        // The same DialogPromptView instance builds a new, active GameObject after the removal.
        Assert.True(prompt.gameObject.activeSelf && prompt.gameObject != old);
    }

    [Fact]
    public void NewbieMaskShowsOnlyWhatEachStepSets()
    {
        Host.Fresh();
        Host.StartToMenu();
        Transform uiRoot = GameView.GetUIRoot().transform;
        var mask = new NewbieMask(uiRoot);
        Transform go = Host.Find("UIRoot/NewbieMask(Clone)").transform;
        // Every child of a new mask starts inactive.
        for (int i = 0; i < go.childCount; i++)
        {
            Assert.False(go.GetChild(i).gameObject.activeSelf);
        }
        mask.SetDialog("Hello", "120;-45.5");
        mask.SetBtnNext("OK");
        Assert.Equal("Hello", go.Find("GameObjectText/TextDialog").GetComponent<Text>().text);
        // The "x;y" string becomes the anchored position, so "120;-45.5" gives (120, -45.5).
        Assert.Equal(new Vector2(120, -45.5f), go.Find("GameObjectText").GetComponent<RectTransform>().anchoredPosition);
        Transform target = Host.Find("UIRoot/MainUIView/MainUI(Clone)/Parent/ButtonBack").transform;
        mask.SetFinger("10;20", target);
        // SetFinger moves ImageFinger under the target with a (10, 20) offset. ResetFinger brings
        // it back under the mask, where the later check finds it.
        Assert.Equal(new Vector2(10, 20), target.Find("ImageFinger").GetComponent<RectTransform>().anchoredPosition);
        mask.ResetFinger();
        mask.ShowPop(true, "Tip");
        StandIn.Click(go.Find("Pop/ButtonPopQuery").gameObject);
        Assert.False(go.Find("Pop").gameObject.activeSelf);
        // Clicking the query button both hides the pop and clears its text.
        Assert.Equal("", go.Find("Pop/PopTipText").GetComponent<Text>().text);
        mask.SetSelfMask(false);
        // SetSelfMask(false) turns off the mask image, the dialog and the next button, but leaves
        // the finger active.
        Assert.False(go.GetComponent<Image>().enabled || go.Find("GameObjectText").gameObject.activeSelf || go.Find("ButtonNext").gameObject.activeSelf);
        Assert.True(go.Find("ImageFinger").gameObject.activeSelf);
        mask.Destory();
        Host.Frames(1);
        Assert.True(go == null);
    }

    [Fact]
    public void GuideManagerShowsAPrefabOnceFindsActiveObjectsAndForgetsOnClear()
    {
        Host.Fresh();
        Host.StartToMenu();
        NewbieGuideManager guide = NewbieGuideSingletion<NewbieGuideManager>.Instance;
        Transform uiRoot = GameView.GetUIRoot().transform;
        GameObject shown = guide.Show(uiRoot, "Newbie/NewbieMask");
        // The shown object is named by its resource path, with no "(Clone)" suffix, and is
        // parented to the given root.
        Assert.Equal(("Newbie/NewbieMask", uiRoot), (shown.name, shown.transform.parent));
        shown.SetActive(false);
        // A second Show for the same path returns the kept object and reactivates it.
        Assert.Same(shown, guide.Show(uiRoot, "Newbie/NewbieMask"));
        Assert.True(shown.activeSelf);
        const string back = "UIRoot/MainUIView/MainUI(Clone)/Parent/ButtonBack";
        Assert.Same(Host.Find(back), guide.Find(back));
        Host.Find("UIRoot/MainUIView").SetActive(false);
        // Find gives null once an ancestor of the path is inactive.
        Assert.Null(guide.Find(back));
        guide.Clear();
        // Clear drops the kept objects, so the next Show makes a new one.
        Assert.NotSame(shown, guide.Show(uiRoot, "Newbie/NewbieMask"));
    }
}
