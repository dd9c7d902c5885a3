/*
 * Toggles the shared fivestarinten flag between 0 and 1 on click and keeps the button's label and
 * tint in step with it. Start sets the label from the current value. Update applies the stored
 * colour, then steps green and blue toward 1 for state 0, or toward fixed lower values for state
 * 1. Red is never changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class XFTehuiButtonClick : MonoBehaviour
{
    public GameObject dataLibrary;

    public Image button;
    public Text text;

    private float buttonr;
    private float buttong;
    private float buttonb;

    // Start is called before the first frame update
    void Start()
    {
        buttonr = button.color.r;
        buttong = button.color.g;
        buttonb = button.color.b;
        dataLibrary = GameObject.Find("DataStorage");
        if (dataLibrary.GetComponent<DataStorageScript>().fivestarinten == 0)
        {
            text.text = "新寻访特惠禁用";
            text.color = new Color(0, 0, 0, 1);
        }
        else
        {
            text.text = "新寻访特惠启用";
            text.color = new Color(1, 1, 1, 1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        button.color = new Color(buttonr, buttong, buttonb, 255);
        if(dataLibrary.GetComponent<DataStorageScript>().fivestarinten == 0)
        {
            if(buttong < 1)
            {
                // Blue follows green's check, so both snap to 1 when green reaches it, even if
                // blue is still behind.
                buttong = buttong + 15 * Time.deltaTime;
                buttonb = buttonb + 15 * Time.deltaTime;
            }
            else
            {
                buttong = 1;
                buttonb = 1;
            }
        }
        else
        {
            if (buttong > 0.6745098f)
            {
                // The channels don't land together: green reaches its target after
                // (1 - 0.6745) / 10.118 ≈ 0.032 s, blue would need (1 - 0.2235) / 3.353 ≈ 0.23 s,
                // so blue is clamped to its target when green stops.
                buttong = buttong - 10.117647f * Time.deltaTime;
                buttonb = buttonb - 3.3529413f * Time.deltaTime;
            }
            else
            {
                buttong = 0.6745098f;
                buttonb = 0.22352941f;
            }
        }
    }

    public void Click()
    {
        // 1 - x swaps 0 and 1; any other stored value would map outside that pair.
        dataLibrary.GetComponent<DataStorageScript>().fivestarinten = 1 - dataLibrary.GetComponent<DataStorageScript>().fivestarinten;
        if (dataLibrary.GetComponent<DataStorageScript>().fivestarinten == 0)
        {
            text.text = "新寻访特惠禁用";
            text.color = new Color(0, 0, 0, 1);
        }
        else
        {
            text.text = "新寻访特惠启用";
            text.color = new Color(1, 1, 1, 1f);
            // Each enable resets fivestarinten_count to 10, while disabling leaves the count as it
            // was.
            dataLibrary.GetComponent<DataStorageScript>().fivestarinten_count = 10;
        }
    }
}
