/*
 * Animates a selector highlight and a button tint toward one of two looks, chosen by whether the
 * shared DataStorage object's randomMode is 2, and sets that mode to 2 when clicked. Start
 * captures the Inspector-set colours and the selector's x as the starting state. Each Update first
 * applies the stored values, then steps them toward the current mode's targets and clamps them
 * there.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpButtonClick : MonoBehaviour
{
    public GameObject dataLibrary;

    public Image selector;
    public Image button;
    private float nowalpha;
    private float nowr;
    private float nowg;
    private float nowb;

    private float buttonr;
    private float buttong;
    private float buttonb;

    private float selectx;
    private float limitx;

    // Start is called before the first frame update
    void Start()
    {
        buttonr = button.color.r;
        buttong = button.color.g;
        buttonb = button.color.b;
        nowalpha = selector.color.a;
        nowr = selector.color.r;
        nowg = selector.color.g;
        nowb = selector.color.b;
        selectx = selector.rectTransform.anchoredPosition.x;
        // limitx is the resting x when the mode is not 2. In mode 2 the selector slides to 150, so
        // at 500 units/s the 50-unit slide takes 0.1 s.
        limitx = 200;
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
	{
		// Values are applied before they are advanced, so each frame shows the previous frame's
		// step, and a clamp takes effect one frame after the target is passed.
		selector.color = new Color(nowr, nowg, nowb, nowalpha);
		selector.rectTransform.anchoredPosition = new Vector2(selectx, selector.rectTransform.anchoredPosition.y);
		button.color = new Color(buttonr, buttong, buttonb, 255);
		if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 2)
		{
			if (nowalpha < 1)
			{
				nowalpha = nowalpha + 15 * Time.deltaTime;
			}
			else
			{
				nowalpha = 1;
			}
			if (selectx > 150)
			{
				selectx = selectx - 500 * Time.deltaTime;
			}
			else
			{
				selectx = 150;
			}
		}
		else
		{
			if(nowalpha > 0)
			{
				nowalpha = nowalpha - 15 * Time.deltaTime;
			}
			else
			{
				nowalpha = 0;
			}
			if (selectx < limitx)
			{
				selectx = selectx + 500 * Time.deltaTime;
			}
			else
			{
				selectx = limitx;
			}
		}
		if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 2)
		{
			// The rates make all three channels arrive together. Red covers 0.3373 - 0.0039 ≈
			// 0.333 at 5/s, green 0.2549 at 3.82/s and blue 0.502 at 7.53/s, each in about 0.067
			// s.
			if (buttonr > 0.003921569f)
			{
				buttonr = buttonr - 5f * Time.deltaTime;
				buttong = buttong + 3.8235297f * Time.deltaTime;
				buttonb = buttonb + 7.5294123f * Time.deltaTime;
			}
			else
			{
				buttonr = 0.003921569f;
				buttong = 0.5921569f;
				buttonb = 0.8392157f;
			}
		}
		else
		{
			if (buttonr < 0.3372549f)
			{
				buttonr = buttonr + 5 * Time.deltaTime;
				buttong = buttong - 3.8235297f * Time.deltaTime;
				buttonb = buttonb - 7.5294123f * Time.deltaTime;
			}
			else
			{
				buttonr = 0.3372549f;
				buttong = 0.3372549f;
				buttonb = 0.3372549f;
			}
		}
	}

	public void Click()
	{
		dataLibrary.GetComponent<DataStorageScript>().randomMode = 2;
	}
}
