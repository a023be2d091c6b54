using UnityEngine;
using System.Collections;

public class WorldManager : MonoBehaviour {

	//Panel menu in game
	public GameObject _panelDialog;
	
	public AudioClip eventButton;
	
	//Use pause games
	public RandomZombie rd;
	public ControlPlayer _ctr;
	
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	//CanVas on play scene in game
	//to event event
	
	public void PauseGame(){
		
		AudioClick("pause");//call ham dong thoi
        
        //bat panel dialog in game,dung nhan vat,stop animation, quanh player group player

        //panel _panelDialog = Canves trong game
        _panelDialog.SetActive(true);

        // Pausing stops zombie placement and the player, but spawn timers and the road scroll keep
        // running.
        rd.isRandom = false;

        //ControlPlayer _ctr
        _ctr.isRun = false;//dung nhan vat 
		_ctr.animation.Stop("run");//stop animation run
	}

	//resum games
	public void ResumGame(){

        //Call audioClick to Audio Loop Sound
		AudioClick("resume");

		// Resume does not check whether the player has died, and this assignment means the panel
		// always closes.
		_ctr.isRun = true;
		rd.isRandom = true;
		_ctr.animation.Play("run");
		
		if( _ctr.isRun){
            //if playr run, panelDialog gameobject changes.
			_panelDialog.SetActive(false);
		}
	}


    //Back to menu
    public void backMenuMain()
    {
        AudioClick("backmenu");
        //if rd is alive?
        rd.isRandom = true;

        //back menu choi cho. 
        StartCoroutine(backMenu());
    }

    //Ham back menu board
    IEnumerator backMenu()
    {
        // The short wait lets the click start before the scene changes, and scene 0 is the menu.
        yield return new WaitForSeconds(0.2f);
        Application.LoadLevel(0);
    }

	//Play again in Game
	IEnumerator playAgain(){
		
        //Waiting for 0.2 seconds
		yield return new WaitForSeconds(0.2f);
		// Retry reloads scene 1, which resets the run, and keeps best distance in PlayerPrefs.
		Application.LoadLevel(1);
	}
	
//choi lai
	public void PlayAgain(){

        //play audioClick = playAgain 
		AudioClick("playAgain");
		
        //start choi lai, back board
		StartCoroutine(playAgain());
	}

	//Ham: phat am thanh tai vi tri camera

	public void AudioClick(string name){
		
		// Unlike MenuManager, this always plays the click whatever the "audio" setting.
		GameObject _click = new GameObject();
		_click.name = name;
		_click.transform.position = Vector3.zero;
		
		if(_click.transform.position == Vector3.zero){

            //Camera.mainTag is setting to mainCamera
            _click.transform.position = Camera.main.transform.position;
		}
		
		_click.AddComponent<AudioSource>().clip = eventButton;
		_click.audio.Play();
		Destroy(_click, 1f);
	}
}
