using UnityEngine;
using UnityEngine.UI;
//Use for Highscore in Gameover
public class HighScore : MonoBehaviour {
	
	//Dialog game over
	private GameObject failDialog;
	
	//Text Distance , UI script
	public Text _currentDistance;
	
	//->Hien ra tat ca cac khoang cach
	//PlayerPrefs use to update data
	
	public Text _txtBestDistance;
	// Use this for initialization
	void Start () {
		//See gameobject use tag.
		failDialog =GameObject.FindWithTag("fail");
	}
	
	// Update is called once per frame
	void Update () {
		//To big distance when player falldown
		if(failDialog != null ){
			// These values are read from PlayerPrefs every frame while an object tagged "fail" was
			// found at Start.
			_currentDistance.text = PlayerPrefs.GetFloat("current")+" m";
			_txtBestDistance.text = PlayerPrefs.GetFloat("Player Score")+" m";
			
		}
	}
}
