using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a user's short session on the setup screen through the engine stand-in, and prints what
/// the scripts did after each step.
/// </summary>
public static class Example
{
    /// <summary>
    /// Builds what the scene and its two prefabs hold in Unity; returns the editor prefab "UpEditor".
    /// </summary>
    public static GameObject BuildScene()
    {
        // Clears the scene, the pending destroys and the set of started scripts, so each call (the
        // tests make one per test) starts from nothing.
        Host.NewScene();
        new GameObject("DataStorage").AddComponent<DataStorageScript>();

        GameObject upButton = new GameObject("UpButton");
        UpButtonClick upClick = upButton.AddComponent<UpButtonClick>();
        upClick.button = upButton.AddComponent<Image>();
        upClick.button.color = new Color(0.3372549f, 0.3372549f, 0.3372549f);
        upClick.selector = new GameObject("UpSelector").AddComponent<Image>();
        // The selector starts transparent at x 200; the tests expect alpha 1 and x 150 half a
        // second after an UP click, and a return to these values and the grey button once the mode
        // leaves 2.
        upClick.selector.color = new Color(1, 1, 1, 0);
        upClick.selector.rectTransform.anchoredPosition = new Vector2(200, 0);

        GameObject tip = new GameObject("UpOrDirectTip");
        tip.AddComponent<UpOrDirectTip>().text = tip.AddComponent<Text>();

        GameObject discount = new GameObject("XFTehuiButton");
        XFTehuiButtonClick discountClick = discount.AddComponent<XFTehuiButtonClick>();
        discountClick.button = discount.AddComponent<Image>();
        discountClick.button.color = new Color(1, 1, 1);
        discountClick.text = Label(discount);

        GameObject card = new GameObject("UpCard");
        UpPrefabScript cardScript = card.AddComponent<UpPrefabScript>();
        cardScript.button = card.AddComponent<Button>();
        cardScript.buttonColor = card.AddComponent<Image>();
        cardScript.buttonColor.color = new Color(1, 1, 1);
        cardScript.text = Label(card);
        // Taking the card out of the scene hides it from Find and from Start and Update, so it
        // only serves as the editor's template.
        Host.Prefab(card);

        GameObject editor = new GameObject("UpEditor");
        UpEditorData editorData = editor.AddComponent<UpEditorData>();
        editorData.anim = editor.AddComponent<Animator>();
        // The card prefab is not a child of the editor, so Instantiate leaves this field pointing
        // at the prefab and does not point it at a copy.
        editorData.cardPrefab = card;
        editorData.cardParent = new GameObject("Cards");
        // Parenting "Cards" under the editor makes Instantiate copy it too, and Prefab below takes
        // it out of the scene along with the editor.
        editorData.cardParent.transform.SetParent(editor.transform);
        Host.Prefab(editor);
        return editor;
    }

    /// <summary>
    /// Adds a child object named "Text" and returns its Text component. Being a child, it is copied
    /// along with its prefab.
    /// </summary>
    static Text Label(GameObject parent)
    {
        GameObject label = new GameObject("Text");
        label.transform.SetParent(parent.transform);
        return label.AddComponent<Text>();
    }

    /// <summary>Runs frames of 0.02 s until the given time has passed.</summary>
    public static void Run(float seconds)
    {
        // Rounding rather than truncating matters because the float quotient can land just under a
        // whole number. For example, 0.2 gives 10 frames and 1 gives 50.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
        {
            Host.RunFrame(0.02f);
        }
    }

    public static List<UpPrefabScript> Cards(GameObject editor)
    {
        Transform cardParent = editor.GetComponent<UpEditorData>().cardParent.transform;
        // Lists the script of each child of the editor's card parent, in child order. A child
        // without an UpPrefabScript gives a null entry.
        return Enumerable.Range(0, cardParent.childCount).Select(i => cardParent.GetChild(i).gameObject.GetComponent<UpPrefabScript>()).ToList();
    }

    static void Main()
    {
        GameObject editorPrefab = BuildScene();
        // The first frame calls Start on every script. DataStorageScript uses it to load the
        // roster and make four empty slots.
        Run(0.02f);
        Print("Start");
        DataStorageScript data = GameObject.Find("DataStorage").GetComponent<DataStorageScript>();

        GameObject.Find("UpButton").GetComponent<UpButtonClick>().Click();
        Run(0.2f);
        Print("UP mode button clicked");

        // The copy is named "UpEditor(Clone)" and joins the scene, which is how Print finds it.
        GameObject editor = GameObject.Instantiate(editorPrefab);
        Run(0.04f);
        Print("Editor opened");
        // The tests expect that, after a frame with sectorstar set to 5, the cards list the
        // five-star operators.
        editor.GetComponent<UpEditorData>().sectorstar = 5;
        Run(0.04f);
        Print("Editor shows rarity 5");
        Cards(editor)[0].Click();
        Run(1);
        Print("First card clicked, editor closed");

        data.randomMode = 3;
        editor = GameObject.Instantiate(editorPrefab);
        Run(0.04f);
        Cards(editor)[0].Click();
        Cards(editor)[2].Click();
        Run(0.02f);
        Print("Mode 3, editor opened again, two cards toggled");
        // The tests expect this pair to fire the "End" trigger and remove the editor without
        // writing a slot.
        editor.GetComponent<UpEditorData>().forceExit = true;
        editor.GetComponent<UpEditorData>().finish = true;
        Run(1);
        Print("Editor closed with forceExit");

        GameObject.Find("XFTehuiButton").GetComponent<XFTehuiButtonClick>().Click();
        Run(0.5f);
        Print("Discount button clicked");
        GameObject.Find("XFTehuiButton").GetComponent<XFTehuiButtonClick>().Click();
        Run(0.5f);
        Print("Discount button clicked again");
    }

    static void Print(string step)
    {
        DataStorageScript data = GameObject.Find("DataStorage").GetComponent<DataStorageScript>();
        UpButtonClick upClick = GameObject.Find("UpButton").GetComponent<UpButtonClick>();
        XFTehuiButtonClick discountClick = GameObject.Find("XFTehuiButton").GetComponent<XFTehuiButtonClick>();
        Console.WriteLine($"== {step}");
        Console.WriteLine($"mode {data.randomMode}; tip \"{GameObject.Find("UpOrDirectTip").GetComponent<Text>().text}\"");
        Console.WriteLine($"UP selector alpha {upClick.selector.color.a:F3} x {upClick.selector.rectTransform.anchoredPosition.x:F1}; UP button {upClick.button.color}");
        // Find returns the first scene object with this exact name, or null once the editor has
        // been destroyed.
        GameObject editor = GameObject.Find("UpEditor(Clone)");
        if (editor != null)
        {
            foreach (UpPrefabScript card in Cards(editor))
            {
                Vector3 position = card.gameObject.GetComponent<RectTransform>().anchoredPosition3D;
                Console.WriteLine($"  card {card.text.text} at ({position.x}, {position.y}) interactable {card.button.interactable} {card.buttonColor.color}");
            }
        }
        // A star of -1 marks a slot that is still empty.
        Console.WriteLine("UP slots: " + string.Join(" ", data.up_slot_list.Select(slot => $"{slot.star}/{slot.id}")));
        Employee[][] rarities = { data.six_stars, data.five_stars, data.four_stars, data.three_stars };
        // Entry 0 of each rarity array is never filled, so the null check skips it.
        Console.WriteLine("selected: " + string.Join(", ", rarities.SelectMany(r => r).Where(e => e != null && e.isSelected).Select(e => e.name)));
        Console.WriteLine($"discount \"{discountClick.text.text}\" count {data.fivestarinten_count}; button {discountClick.button.color}");
    }
}
