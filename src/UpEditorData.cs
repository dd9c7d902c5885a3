/*
 * Builds a grid of clickable cards for the operators of one star grade, read from the shared
 * DataStorage object, and rebuilds it whenever sectorstar changes. Update compares sectorstar with
 * loaded, destroys the previous cards and calls the matching builder. sectorstar starts at 6 and
 * loaded at 0, so the first frame builds the six-star grid. When finish becomes true (a card's
 * Click sets it together with id, star and upname), Update plays the End animation and schedules
 * destruction. Unless forceExit is set, it also stores the pick in the first free up slot.
 */
using UnityEngine;

public class UpEditorData : MonoBehaviour
{
    public int loaded;
    public int sectorstar;
    public bool finish;
    public bool forceExit;

    public int id;
    public int star;
    public string upname;

    public GameObject dataLibrary;
    public Animator anim;
    public GameObject cardPrefab;
    public GameObject cardParent;

    /// <summary>
    /// Holds the cards of the current grid. Its 100 entries cap how many operators a grade can
    /// have, since a larger count makes the builders index past the end.
    /// </summary>
    private GameObject[] employees;
    private int employeeCount;

    private bool exitStarted;
    // Start is called before the first frame update
    void Start()
    {
        loaded = 0;
        sectorstar = 6;
        finish = false;
        exitStarted = false;
        forceExit = false;
        employees = new GameObject[100];
        employeeCount = 0;
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is rebuilt once finish is true. A sectorstar outside 3-6 clears the grid and
        // builds nothing, but loaded still records it, so the empty build is not retried every
        // frame.
        if(loaded != sectorstar && finish == false)
        {
            DestroyAllData();
            switch (sectorstar)
            {
                case 6:UpdateSixData();break;
                case 5:UpdateFiveData();break;
                case 4:UpdateFourData();break;
                case 3:UpdateThreeData();break;
            }
            loaded = sectorstar;
        }
        // exitStarted makes this block run once, since finish stays true until the object is destroyed.
        if(finish && exitStarted == false)
        {
            anim.SetTrigger("End");
            // The object lasts another 0.8 s so the End animation can play before it is removed.
            Destroy(gameObject, 0.8f);
            if(forceExit == false)
            {
                SetUpData();
            }
            exitStarted = true;
        }
    }

    void DestroyAllData()
    {
        // Destroy is deferred to the end of the frame. The builder then overwrites employeeCount,
        // so only the cards from the latest build are tracked.
        for(int i = 0; i < employeeCount; i++)
        {
            Destroy(employees[i]);
        }
    }

    void UpdateSixData()
    {
        // Cards start at (-300, 200) and step 185 to the right. x runs -300, -115, 70, 255, 440,
        // 625, then reaches 810 and wraps, which gives six cards per row, with each row 80 lower.
        // Whole-number float steps keep the exact comparison with 810 reliable.
        float x = -300 , y = 200;
        employeeCount = dataLibrary.GetComponent<DataStorageScript>().six_star_count;
        for(int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().six_star_count; i++)
        {
            employees[i] = Instantiate(cardPrefab);
            employees[i].transform.SetParent(cardParent.transform);
            employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, y, 0);
            // The scale is reset after SetParent because reparenting keeps the world scale, which
            // would otherwise carry the parent's scaling into the card.
            employees[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            // The grade arrays are read from index 1, so card i shows entry i + 1, and each array
            // must hold at least count + 1 entries.
            employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].id;
            employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].grade;
            employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].name;
            x = x + 185;
            if(x == 810)
            {
                x = -300;
                y = y - 80;
            }
        }
    }

    void UpdateFiveData()
    {
        float x = -300, y = 200;
        employeeCount = dataLibrary.GetComponent<DataStorageScript>().five_star_count;
        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().five_star_count; i++)
        {
            employees[i] = Instantiate(cardPrefab);
            employees[i].transform.SetParent(cardParent.transform);
            employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, y, 0);
            employees[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].id;
            employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].grade;
            employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].name;
            x = x + 185;
            if (x == 810)
            {
                x = -300;
                y = y - 80;
            }
        }
    }

    void UpdateFourData()
    {
        float x = -300, y = 200;
        employeeCount = dataLibrary.GetComponent<DataStorageScript>().four_star_count;
        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().four_star_count; i++)
        {
            employees[i] = Instantiate(cardPrefab);
            employees[i].transform.SetParent(cardParent.transform);
            employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, y, 0);
            employees[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].id;
            employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].grade;
            employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].name;
            x = x + 185;
            if (x == 810)
            {
                x = -300;
                y = y - 80;
            }
        }
    }

    void UpdateThreeData()
    {
        float x = -300, y = 200;
        employeeCount = dataLibrary.GetComponent<DataStorageScript>().three_star_count;
        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().three_star_count; i++)
        {
            employees[i] = Instantiate(cardPrefab);
            employees[i].transform.SetParent(cardParent.transform);
            employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, y, 0);
            employees[i].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].id;
            employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].grade;
            employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].name;
            x = x + 185;
            if (x == 810)
            {
                x = -300;
                y = y - 80;
            }
        }
    }

    void SetUpData()
    {
        int i = 0;
        // Slots whose star is -1 are free, and the scan takes the first one. At least one free
        // slot must exist, or i runs past the end of the list.
        while(dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].star != -1)
        {
            i++;
        }
        dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].star = star;
        dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].id = id;
    }
}
