using UnityEngine;
using UnityEngine.UI;

public class DistanceMeters : MonoBehaviour {

    public float meter = 0;

    private float _bestDistance;
    private float _currentDistance;

	public ControlPlayer control;

	public GameObject startPoint;
	public Text _mester;

	void Start () {

        //in ra gia tri best distance
        _bestDistance = PlayerPrefs.GetFloat("Player Score",0);
        _currentDistance = PlayerPrefs.GetFloat("current",0);
	}
	
	
	void Update () {

		if(control.isRun){
			// Distance is the player's z, cut to a whole number, minus the start z; for example
			// 57.9 - 3.5 gives 53.5, which shows as 54 meter.
			meter = (int)control.transform.position.z - startPoint.gameObject.transform.position.z;

			_mester.text = Mathf.Round (meter) + " meter";

            // The current distance is written every frame so the game-over dialog can read it.
            PlayerPrefs.SetFloat("current", Mathf.Round(meter));//rat quan trong, save khoang cach nhan vat da di chuyen

			//neu distance nhieu hon kc best distance
			//Save Prefs
			if(meter > _bestDistance){
                PlayerPrefs.SetFloat("Player Score", Mathf.Round(meter));
				PlayerPrefs.Save();
			}
		}
	}
}//end controller
