using UnityEngine;

//su dung de load 
public class Loading : MonoBehaviour {

	public GameObject _Loading;

	/// <summary>
	/// The loading object is kept across the load, and ControlPlayer waits for it to disappear
	/// before starting the run.
	/// </summary>
	void Start () {

        //Create sence, not destroy sence
		DontDestroyOnLoad(_Loading);
        // Scene index 2 is loaded through the build settings.
        Application.LoadLevel(2);//in Unity, load scene over Scene ingame cua chinh.
    }
	
	void Update () {
	}
}
