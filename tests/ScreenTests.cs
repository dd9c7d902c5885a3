/*
 * Tests the screen's scripts by building a fresh scene for each test, running its first frame,
 * then clicking, setting storage fields and running frames before asserting on storage, colours,
 * texts, positions and animator triggers. OpenEditor copies the editor prefab and runs two frames,
 * so the copy's scripts have started and updated before the cards are read. Assertions are timed
 * in whole frames of 0.02 s, so a wait such as 0.8 s means 40 frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the scripts through the stand-in's frame loop, on the example's scene and the shipped
/// roster. The scene is static, so these run one at a time.
/// </summary>
public class ScreenTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this initializer gives every test its own
    /// freshly built scene.
    /// </summary>
    GameObject editorPrefab = Example.BuildScene();
    DataStorageScript data;

    public ScreenTests()
    {
        // A single frame runs DataStorageScript.Start, so the roster and the slots exist before
        // any test reads them.
        Example.Run(0.02f);
        data = GameObject.Find("DataStorage").GetComponent<DataStorageScript>();
    }

    GameObject OpenEditor()
    {
        GameObject editor = GameObject.Instantiate(editorPrefab);
        // Start and then Update run on the copy's scripts within these two frames, before the
        // caller reads its cards.
        Example.Run(0.04f);
        return editor;
    }

    static void AssertColor(float r, float g, float b, Color color)
    {
        // Only red, green and blue are compared, with exact float equality; alpha is ignored.
        Assert.Equal(new[] { r, g, b }, new[] { color.r, color.g, color.b });
    }

    [Fact]
    public void UpButtonClickSlidesTheSelectorInAndTintsTheButtonUntilTheModeLeaves2()
    {
        UpButtonClick upClick = GameObject.Find("UpButton").GetComponent<UpButtonClick>();
        upClick.Click();
        Assert.Equal(2, data.randomMode);
        Example.Run(0.5f);
        // By 0.5 s, that is 25 frames, the selector is expected to have fully arrived.
        Assert.Equal(1, upClick.selector.color.a);
        Assert.Equal(150, upClick.selector.rectTransform.anchoredPosition.x);
        AssertColor(0.003921569f, 0.5921569f, 0.8392157f, upClick.button.color);

        data.randomMode = 1;
        Example.Run(0.5f);
        Assert.Equal(0, upClick.selector.color.a);
        Assert.Equal(200, upClick.selector.rectTransform.anchoredPosition.x);
        AssertColor(0.3372549f, 0.3372549f, 0.3372549f, upClick.button.color);
    }

    [Fact]
    public void TipFollowsTheMode()
    {
        Text tip = GameObject.Find("UpOrDirectTip").GetComponent<Text>();
        // Modes 1 and 2 expect the same tip; only mode 3 changes it.
        string[] expected = { "点击添加 UP 干员", "点击添加 UP 干员", "点击编辑定向干员" };
        for (int mode = 1; mode <= 3; mode++)
        {
            data.randomMode = mode;
            Example.Run(0.02f);
            Assert.Equal(expected[mode - 1], tip.text);
        }
    }

    [Fact]
    public void DiscountButtonTogglesTheDiscountLabelAndColour()
    {
        XFTehuiButtonClick discount = GameObject.Find("XFTehuiButton").GetComponent<XFTehuiButtonClick>();
        discount.Click();
        Assert.Equal((1, 10), (data.fivestarinten, data.fivestarinten_count));
        Assert.Equal("新寻访特惠启用", discount.text.text);
        AssertColor(1, 1, 1, discount.text.color);
        Example.Run(0.5f);
        AssertColor(1, 0.6745098f, 0.22352941f, discount.button.color);

        discount.Click();
        Assert.Equal(0, data.fivestarinten);
        Assert.Equal("新寻访特惠禁用", discount.text.text);
        AssertColor(0, 0, 0, discount.text.color);
        Example.Run(0.5f);
        AssertColor(1, 1, 1, discount.button.color);
    }

    [Fact]
    public void EditorLaysOutOneCardPerOperatorOfTheShownRarity()
    {
        GameObject editor = OpenEditor();
        List<UpPrefabScript> cards = Example.Cards(editor);
        // Ids run from 1 to the count, matching the storage's unused entry 0.
        Assert.Equal(Enumerable.Range(1, data.six_star_count).Select(i => data.six_stars[i].name), cards.Select(card => card.text.text));
        Vector3[] positions = cards.Select(card => card.gameObject.GetComponent<RectTransform>().anchoredPosition3D).ToArray();
        // The expected layout has columns 185 apart (-300, then -115) and rows 80 apart (200, then
        // 120). Card 6 opens the second row, so a row holds six cards.
        Assert.Equal(new Vector3(-300, 200, 0), positions[0]);
        Assert.Equal(new Vector3(-115, 200, 0), positions[1]);
        Assert.Equal(new Vector3(-300, 120, 0), positions[6]);

        editor.GetComponent<UpEditorData>().sectorstar = 5;
        Example.Run(0.04f);
        Assert.Equal(Enumerable.Range(1, data.five_star_count).Select(i => data.five_stars[i].name), Example.Cards(editor).Select(card => card.text.text));
    }

    [Fact]
    public void PickingACardInMode2FillsTheFirstFreeUpSlotAndClosesTheEditor()
    {
        data.randomMode = 2;
        GameObject editor = OpenEditor();
        UpPrefabScript card = Example.Cards(editor)[1];
        card.Click();
        Example.Run(0.02f);
        Assert.Contains("End", editor.GetComponent<Animator>().triggers);
        Assert.Equal((6, card.id), (data.up_slot_list[0].star, data.up_slot_list[0].id));
        // Right after the pick the editor still exists; 0.8 s later it is expected to have been
        // destroyed.
        Assert.Same(editor, GameObject.Find("UpEditor(Clone)"));
        Example.Run(0.8f);
        Assert.Null(GameObject.Find("UpEditor(Clone)"));
    }

    [Fact]
    public void ClickingACardInMode3TogglesItsOperatorAndHighlight()
    {
        data.randomMode = 3;
        UpPrefabScript card = Example.Cards(OpenEditor())[0];
        card.Click();
        Example.Run(0.02f);
        Assert.True(data.six_stars[card.id].isSelected);
        AssertColor(1, 0.6745098f, 0.22352941f, card.buttonColor.color);
        AssertColor(1, 1, 1, card.text.color);

        card.Click();
        Example.Run(0.02f);
        Assert.False(data.six_stars[card.id].isSelected);
        AssertColor(1, 1, 1, card.buttonColor.color);
        AssertColor(0, 0, 0, card.text.color);
    }

    [Fact]
    public void UnavailableOperatorsCardIsDisabledAndUnselectedUnlessForcemodeIs1()
    {
        data.forcemode = 1;
        // Single needs exactly one unavailable six-star operator in the shipped roster.
        UpPrefabScript card = Example.Cards(OpenEditor()).Single(c => !data.six_stars[c.id].available);
        Assert.True(card.button.interactable);
        AssertColor(0.93333334f, 0.27450982f, 0.27450982f, card.buttonColor.color);
        AssertColor(1, 1, 1, card.text.color);

        // Cards decide at their start, so the disabled one comes from a newly opened editor.
        data.forcemode = 0;
        data.randomMode = 3;
        card = Example.Cards(OpenEditor()).Single(c => !data.six_stars[c.id].available);
        Assert.False(card.button.interactable);
        // No frame runs between the click and the assertion, so the click itself must leave the
        // flag unset. The following frame is then expected to clear a flag that was set by hand.
        card.Click();
        Assert.False(data.six_stars[card.id].isSelected);
        data.six_stars[card.id].isSelected = true;
        Example.Run(0.02f);
        Assert.False(data.six_stars[card.id].isSelected);
    }

    [Fact]
    public void ForceExitClosesTheEditorWithoutWritingASlot()
    {
        UpEditorData editor = OpenEditor().GetComponent<UpEditorData>();
        editor.forceExit = true;
        editor.finish = true;
        // 0.82 s is 41 frames, enough for the closing and the destroy.
        Example.Run(0.82f);
        Assert.Contains("End", editor.anim.triggers);
        Assert.Null(GameObject.Find("UpEditor(Clone)"));
        Assert.All(data.up_slot_list, slot => Assert.Equal(-1, slot.star));
    }

    [Fact]
    public void OnlyTheFirstClickIsPickedAndItTakesTheNextFreeSlot()
    {
        // Slot 0 is pre-filled, so the pick is expected in slot 1. Slot 2 staying empty shows that
        // the second click was ignored.
        data.up_slot_list[0].star = 5;
        data.up_slot_list[0].id = 2;
        List<UpPrefabScript> cards = Example.Cards(OpenEditor());
        cards[0].Click();
        cards[1].Click();
        Example.Run(0.02f);
        Assert.Equal((5, 2), (data.up_slot_list[0].star, data.up_slot_list[0].id));
        Assert.Equal((6, cards[0].id), (data.up_slot_list[1].star, data.up_slot_list[1].id));
        Assert.Equal(-1, data.up_slot_list[2].star);
    }
}
