/*
 * Drives one operator card: it shows upname, decides from the operator's available flag whether
 * the card can be clicked, and on click either hands the pick to the open editor or toggles the
 * operator's isSelected flag. The shared randomMode picks the path. Mode 3 toggles selection and
 * redraws the highlight every frame; any other mode makes a one-time pick. The card's star chooses
 * which of the four grade arrays in DataStorage is read, and id indexes that array directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpPrefabScript : MonoBehaviour
{
    public int id;
    public int star;
    public string upname;

    public Text text;
    public Button button;
    public Image buttonColor;
    public GameObject dataLibrary;
    public GameObject upeditor;
    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
        // The editor is found by the name Unity gives an instantiated copy of a prefab, and Find
        // returns the first object with that name.
        upeditor = GameObject.Find("UpEditor(Clone)");
        // The creator sets id, star and upname right after Instantiate, before Start runs, so
        // these fields already hold the card's data here.
        CheckIfAvailable();
        text.text = upname;
    }

    // Update is called once per frame
    void Update()
    {
        // In mode 3 the tint is rewritten every frame from isSelected: orange with white text when
        // selected, white with black text otherwise. This also replaces the red tint that
        // CheckIfAvailable gives a forced card.
        if(dataLibrary.GetComponent<DataStorageScript>().randomMode == 3 && button.interactable == true)
        {
            switch (star)
            {
                case 6:
                    {
                        if(dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected == true) {
                            buttonColor.color = new Color(1, 0.6745098f, 0.22352941f);
                            text.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            buttonColor.color = new Color(1, 1, 1);
                            text.color = new Color(0, 0, 0);
                        }
                    }
                    break;
                case 5:
                    {
                        if (dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected == true)
                        {
                            buttonColor.color = new Color(1, 0.6745098f, 0.22352941f);
                            text.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            buttonColor.color = new Color(1, 1, 1);
                            text.color = new Color(0, 0, 0);
                        }
                    }
                    break;
                case 4:
                    {
                        if (dataLibrary.GetComponent<DataStorageScript>().four_stars[id].isSelected == true)
                        {
                            buttonColor.color = new Color(1, 0.6745098f, 0.22352941f);
                            text.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            buttonColor.color = new Color(1, 1, 1);
                            text.color = new Color(0, 0, 0);
                        }
                    }
                    break;
                case 3:
                    {
                        if (dataLibrary.GetComponent<DataStorageScript>().three_stars[id].isSelected == true)
                        {
                            buttonColor.color = new Color(1, 0.6745098f, 0.22352941f);
                            text.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            buttonColor.color = new Color(1, 1, 1);
                            text.color = new Color(0, 0, 0);
                        }
                    }
                    break;
            }
        }
        // A disabled card clears its operator's selection every frame, so an operator whose card
        // is disabled never stays selected while this card exists.
        if (button.interactable == false)
        {
            switch (star)
            {
                case 6:
                    dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected = false;
                    break;
                case 5:
                    dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected = false;
                    break;
                case 4:
                    dataLibrary.GetComponent<DataStorageScript>().four_stars[id].isSelected = false;
                    break;
                case 3:
                    dataLibrary.GetComponent<DataStorageScript>().three_stars[id].isSelected = false;
                    break;
            }
        }
    }

    public void Click()
    {
        // Outside mode 3 the first click wins. Once finish is true the editor ignores every later
        // card, and finish is what starts the editor's exit and its slot write.
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode != 3)
        {
            if (upeditor.GetComponent<UpEditorData>().finish == false)
            {
                // id, star and upname are written before finish, so they are in place when the
                // editor's next Update reads them during its exit.
                upeditor.GetComponent<UpEditorData>().id = id;
                upeditor.GetComponent<UpEditorData>().star = star;
                upeditor.GetComponent<UpEditorData>().upname = upname;
                upeditor.GetComponent<UpEditorData>().finish = true;
            }
        }
        else
        {
            // A non-interactable Button does not raise its click, and this check also covers
            // direct calls to Click.
            if (button.interactable == true)
            {
                switch (star)
                {
                    case 6:
                        dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected = !dataLibrary.GetComponent<DataStorageScript>().six_stars[id].isSelected;
                        break;
                    case 5:
                        dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected = !dataLibrary.GetComponent<DataStorageScript>().five_stars[id].isSelected;
                        break;
                    case 4:
                        dataLibrary.GetComponent<DataStorageScript>().four_stars[id].isSelected = !dataLibrary.GetComponent<DataStorageScript>().four_stars[id].isSelected;
                        break;
                    case 3:
                        dataLibrary.GetComponent<DataStorageScript>().three_stars[id].isSelected = !dataLibrary.GetComponent<DataStorageScript>().three_stars[id].isSelected;
                        break;
                }
            }

        }
    }

    /// <summary>
    /// Runs only once, from Start, so later changes to available or forcemode do not update the
    /// card. An unavailable operator's button is disabled unless forcemode is 1; in that case it
    /// stays clickable and is tinted red with white text. A star outside 3-6 leaves the button as
    /// the prefab set it.
    /// </summary>
    void CheckIfAvailable()
    {
        switch (star)
        {
            case 6:
                if(dataLibrary.GetComponent<DataStorageScript>().six_stars[id].available == false)
                {
                    if(dataLibrary.GetComponent<DataStorageScript>().forcemode == 1)
                    {
                        buttonColor.color = new Color(0.93333334f, 0.27450982f, 0.27450982f);
                        text.color = new Color(1, 1, 1);
                        button.interactable = true;
                    }
                    else
                    {
                        button.interactable = false;
                    }
                }
                else
                {
                    button.interactable = true;
                }
                break;
            case 5:
                if (dataLibrary.GetComponent<DataStorageScript>().five_stars[id].available == false)
                {
                    if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 1)
                    {
                        buttonColor.color = new Color(0.93333334f, 0.27450982f, 0.27450982f);
                        text.color = new Color(1, 1, 1);
                        button.interactable = true;
                    }
                    else
                    {
                        button.interactable = false;
                    }
                }
                else
                {
                    button.interactable = true;
                }
                break;
            case 4:
                if (dataLibrary.GetComponent<DataStorageScript>().four_stars[id].available == false)
                {
                    if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 1)
                    {
                        buttonColor.color = new Color(0.93333334f, 0.27450982f, 0.27450982f);
                        text.color = new Color(1, 1, 1);
                        button.interactable = true;
                    }
                    else
                    {
                        button.interactable = false;
                    }
                }
                else
                {
                    button.interactable = true;
                }
                break;
            case 3:
                if (dataLibrary.GetComponent<DataStorageScript>().three_stars[id].available == false)
                {
                    if (dataLibrary.GetComponent<DataStorageScript>().forcemode == 1)
                    {
                        buttonColor.color = new Color(0.93333334f, 0.27450982f, 0.27450982f);
                        text.color = new Color(1, 1, 1);
                        button.interactable = true;
                    }
                    else
                    {
                        button.interactable = false;
                    }
                }
                else
                {
                    button.interactable = true;
                }
                break;
        }
    }
}
