using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour
{
    //Declare script public value
    public GameObject _help;
    public AudioClip eventButton;
    public AudioClip eventBG;
    public GameObject BtnSound;
    public GameObject backgroundSound;

    //use to play or stop sound 
    //True if sound is on, and False if it is off
    private bool isSoundOn;

    // Use this for initialization
    void Start()
    {
        // Sound is on by default the first time the game runs, and "audio" holds 1 for on and 0
        // for off.
        if (!PlayerPrefs.HasKey("audio"))
        {
            PlayerPrefs.SetInt("audio", 1);
        }
        if (PlayerPrefs.GetInt("audio") == 1)
        {
            //5 Back ground sewt to play sound
            isSoundOn = true;
        }
        else if (PlayerPrefs.GetInt("audio") == 0)
        {
            isSoundOn = false;
        }
        HandleAudioBackground();
    }

    // Update is called once per frame
    void Update()
    {
        // The mute state is applied again every frame, so the change from stopAudio takes effect
        // on the next frame.
        HandleAudioBackground();
    }

    private void HandleAudioBackground()
    {
        if (isSoundOn)
            backgroundSound.GetComponent<AudioSource>().mute = false;
        else if (!isSoundOn)
            backgroundSound.GetComponent<AudioSource>().mute = true;
    }

    //Button click event,

    public void LoadInGame()
    {
        AudioClick("play");
    }

    //canVas Har menu loads when click
    public void ShowHelp()
    {
        AudioClick("help");
        _help.SetActive(true);
    }
    public void HideHelp()
    {
        AudioClick("help");
        _help.SetActive(false);
    }

    public void stopAudio()
    {
        // When sound is turned on, no click plays; when it is turned off, the click plays first
        // while isSoundOn is still true.
        if (!isSoundOn)
        {
            PlayerPrefs.SetInt("audio", 1);
            isSoundOn = true;
        }
        else if (isSoundOn)
        {

            AudioClick("audio");//phat am thanh truoc khi tat
            PlayerPrefs.SetInt("audio", 0);
            isSoundOn = false;
        }
    }

    //make sound occur
    public void AudioClick(string name)
    {

        if (isSoundOn)
        {//neu chua nhan

            // A temporary object at the camera plays the click, and its zero-position test is
            // always true right after being set.
            GameObject _click = new GameObject();
            _click.name = name;
            _click.transform.position = Vector3.zero;

            if (_click.transform.position == Vector3.zero)
            {

                //Camera.mainTag give Tag -> Main Camera
                _click.transform.position = Camera.main.transform.position;

            }
            _click.AddComponent<AudioSource>().clip = eventButton;
            _click.audio.Play();

            // The "play" sound object is not destroyed here, because loading the next scene
            // removes it.
            if (name != "play")
            {
                Destroy(_click, 1f);
            }
            else if (name == "play")
            {
                StartCoroutine(LoadGame());
            }

        }
        else if (!isSoundOn && name == "play")//neu nhan en bat
        {

            // With sound muted, play still waits the same 0.5 s before loading, so the timing does
            // not depend on sound.
            StartCoroutine(LoadGame());//delay executing de khong bi loi
        }
    }

    //Delay for running game, to play sound effect
    IEnumerator LoadGame()
    {
        // This delay lets the click be heard before scene 1 replaces the menu.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(1);//load vao GameCharacterScene
    }

}
