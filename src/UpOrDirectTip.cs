using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tip that matches the current draw mode; modes 1 and 2 share the same text.
/// </summary>
public class UpOrDirectTip : MonoBehaviour
{
    public GameObject dataLibrary;

    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        // Any other mode leaves the previous text in place.
        if(dataLibrary.GetComponent<DataStorageScript>().randomMode == 1)
        {
            text.text = "点击添加 UP 干员";
        }
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 2)
        {
            text.text = "点击添加 UP 干员";
        }
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3)
        {
            text.text = "点击编辑定向干员";
        }
    }
}
