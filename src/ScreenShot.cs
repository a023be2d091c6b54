/*
 * Saves a timestamp-named PNG screenshot into Application.dataPath whenever Space is pressed.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {

	private string format;

	void Start () {
		format ="yyyy-MM-dd-HH-mm-ss";
    }
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){
			Application.CaptureScreenshot(Application.dataPath+"/"+System.DateTime.Now.ToString(format)+".png");
		}
    }
}
