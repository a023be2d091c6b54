/*
 * Drives the game through Host as the console would, with Begin, handler names for Run and Wait,
 * and then checks scene objects, PlayerPrefs and the console output. Each test gets an empty
 * temporary data folder, so PlayerPrefs start empty, and writes its console output into a
 * StringWriter so that sounds and messages can be checked. Engine and Host keep their state in
 * statics, so each test starts with Host.Begin, which clears the scene, and the tests run one at a
 * time. Times are counted in 0.02 s steps: LoadGame reaches scene 2 after 26 steps, and StartRun
 * adds 101 more.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in keeps the scene, the time and PlayerPrefs in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// A new GUID folder per test, which Dispose deletes with all its files, including saved prefs
    /// and screenshots.
    /// </summary>
    private readonly string dataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    public GameTests() => Console.SetOut(output);

    public void Dispose() => Directory.Delete(dataPath, true);

    // Plays from the menu into scene 2, built at the end of the last step.
    private void LoadGame()
    {
        Host.Begin(dataPath);
        Host.Run("LoadInGame");
        Host.Wait(0.52f);
    }

    // Plays on until the loading object is gone and the run has just started.
    private void StartRun()
    {
        LoadGame();
        Host.Wait(2.02f);
    }

    private static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    private static float PlayerZ => Host.player.transform.position.z;

    private static void Touch(GameObject obj)
    {
        // Moving an object onto the player makes their boxes overlap, and the step fires
        // OnTriggerEnter on both sides once for the new pair.
        obj.transform.position = Host.player.transform.position;
        Engine.Step();
    }

    [Fact]
    public void SoundIsOnAtFirstStartAndStopAudioTogglesItMutingFromTheNextFrame()
    {
        Host.Begin(dataPath);
        // No prefs file exists, so the 1 comes from the game's own start, not from a saved value.
        Assert.Equal(1, PlayerPrefs.GetInt("audio"));
        Host.Run("stopAudio");
        Assert.Contains("audio plays click", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("audio"));
        Assert.False(Host.backgroundSound.audio.mute);
        Engine.Step();
        // Muting follows one step after the toggle, not during the handler call.
        Assert.True(Host.backgroundSound.audio.mute);

        Host.Run("ShowHelp");
        Host.Run("stopAudio");
        Engine.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("audio"));
        Assert.False(Host.backgroundSound.audio.mute);
        Assert.DoesNotContain("help plays", output.ToString());
    }

    [Fact]
    public void HelpShowsAndHidesAndAnUnknownCommandIsSaid()
    {
        Host.Begin(dataPath);
        Host.Run("ShowHelp");
        Assert.True(Host.help.activeSelf);
        Host.Run("HideHelp");
        Assert.False(Host.help.activeSelf);
        Host.Run("jump");
        Assert.Contains("unknown command: jump", output.ToString());
    }

    [Theory, InlineData(true), InlineData(false)]
    public void PlayLoadsSceneOneAfterHalfASecondWithSoundOnOrOffAndKeepsTheLoadingObject(bool soundOn)
    {
        Host.Begin(dataPath);
        if (!soundOn) Host.Run("stopAudio");
        Host.Run("LoadInGame");
        // 0.48 s is 24 steps, one short of the load; the 25th loads scene 1 and the next builds
        // scene 2.
        Host.Wait(0.48f);
        Assert.Equal(0, Application.loadedLevel);
        Host.Wait(0.02f);
        Assert.Equal(1, Application.loadedLevel);
        Engine.Step();
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(GameObject.FindWithTag("loading"));
        Assert.Equal(soundOn, output.ToString().Contains("play plays click"));
    }

    [Fact]
    public void RunStartsOnlyOnceTheLoadingObjectIsDestroyed()
    {
        LoadGame();
        Host.Wait(1.9f);
        Assert.NotNull(GameObject.FindWithTag("loading"));
        Assert.False(Host.player.isRun);
        Assert.False(Host.player._btnPause.activeSelf);
        Host.Wait(0.12f);
        Assert.Null(GameObject.FindWithTag("loading"));
        Assert.True(Host.player.isRun);
        Assert.True(Host.player._btnPause.activeSelf && Host.player._clock.activeSelf);
    }

    [Fact]
    public void PlayerRunsAtPlayerSpeedAndEitherButtonUpStopsTheSteering()
    {
        StartRun();
        float z = PlayerZ;
        Host.Wait(1);
        // The player moves PlayerSpeed units in one second, keeping x at 0 until it steers.
        Assert.Equal(z + Host.player.PlayerSpeed, PlayerZ, 3);
        Assert.Equal(0, Host.player.transform.position.x, 3);
        Host.Run("OnRightButtonDown");
        Host.Wait(1);
        Assert.Equal(2, Host.player.transform.position.x, 3);
        Host.Run("OnLeftButtonDown");
        Host.Wait(0.5f);
        // After 1 s right (x 2), half a second left takes it back to x 1, so both sides steer at 2
        // units a second.
        Assert.Equal(1, Host.player.transform.position.x, 3);
        Host.Run("OnRightButtonUp");
        Host.Wait(1);
        // Releasing the right button stops the steering even though left was the last one pressed.
        Assert.Equal(1, Host.player.transform.position.x, 3);
    }

    [Fact]
    public void MeterShowsTheDistanceAndOnlyABeatenBestIsSavedForTheNextStart()
    {
        StartRun();
        Host.Wait(3);
        // 3 s at 2 units a second gives 6 meters.
        Assert.Equal("6 meter", Host.meter.text);
        Assert.Equal(6, PlayerPrefs.GetFloat("current"));

        // StartRun calls Begin again, which reads the prefs file back, so the best of 6 from the
        // first run is still there after a run of only 2.
        StartRun();
        Host.Wait(1);
        Assert.Equal(2, PlayerPrefs.GetFloat("current"));
        Assert.Equal(6, PlayerPrefs.GetFloat("Player Score"));
    }

    [Fact]
    public void ZombiesArePlacedAheadEverySecondAndGoBackToThePoolBehindThePlayer()
    {
        LoadGame();
        Host.Wait(0.5f);
        GameObject[] zombies = Tagged("zombie");
        GameObject first = zombies.Single(z => z.GetComponent<Flag>().isActive);
        Assert.InRange(first.transform.position.x, -13.9f, 13.9f);
        Assert.InRange(first.transform.position.z, 58.5f, 59.5f);
        Assert.True(first.animation.IsPlaying("shamble"));
        Host.Wait(1);
        // Zombies are placed before the run starts, one more every second.
        Assert.Equal(2, zombies.Count(z => z.GetComponent<Flag>().isActive));

        Host.Wait(1.5f);
        Assert.True(Host.player.isRun);
        Assert.Equal(60 + PlayerZ, Host.player.rd._PosRandom.position.z, 3);

        GameObject pickUp = Tagged("effect")[0];
        // 10 units behind the player is the center of the EventDestroy box, which sends both back
        // to their pools.
        first.transform.position = pickUp.transform.position = new Vector3(0, 0, PlayerZ - 10);
        Engine.Step();
        Assert.InRange(first.transform.position.z, -100.1f, -100f);
        Assert.Equal(new Vector3(0, 0, -120), pickUp.transform.position);
    }

    [Fact]
    public void TouchingAPickUpArmsTheSwordWithSevenChargesAndSendsItBack()
    {
        StartRun();
        GameObject pickUp = Tagged("effect")[0];
        Assert.InRange(pickUp.transform.position.x, -20.1f, 20f);
        Assert.InRange(pickUp.transform.position.z, 40f, 45f);
        Touch(pickUp);
        Assert.True(Host.player._isSword.activeSelf);
        // One pick-up arms the sword with 7 charges.
        Assert.Equal(7, Host.player._isSword.GetComponent<FlagSword>().count);
        Assert.Equal(new Vector3(0, 0, -120), pickUp.transform.position);
    }

    [Fact]
    public void ZombieWithoutSwordEndsTheRunWithTheFailDialog()
    {
        StartRun();
        Host.Wait(1);
        Touch(Tagged("zombie")[7]);
        Assert.False(Host.player.isRun);
        Assert.True(Host.player.animation.IsPlaying("Dead"));
        Assert.True(Host.failDialog.activeSelf);
        Assert.False(Host.player._btnPause.activeSelf);
        Assert.False(Host.player.rd.isRandom);
        Engine.Step();
        // The run lasted 1 s, 2 m, and as the first run it is also the best.
        Assert.Equal("2 m", Host.currentDistance.text);
        Assert.Equal("2 m", Host.bestDistance.text);
    }

    [Fact]
    public void SwordHitUsesAChargeSpawnsBloodAndTheZombieFallsThenWalksFunny()
    {
        StartRun();
        Touch(Tagged("effect")[0]);
        GameObject zombie = Tagged("zombie")[7];
        Touch(zombie);
        Assert.Equal(6, Host.player._isSword.GetComponent<FlagSword>().count);
        Assert.True(Host.player.isRun);
        Assert.False(Host.failDialog.activeSelf);
        // The blood clone is the only DestroyGameObj left, the loading object having gone.
        Assert.Equal("blood(Clone)", UnityEngine.Object.FindObjectsOfType<DestroyGameObj>().Single().gameObject.name);

        float z = PlayerZ;
        Host.Wait(0.5f);
        // The player stands still for half a second after a hit, then runs again.
        Assert.Equal(z, PlayerZ);
        Assert.True(zombie.animation.IsPlaying("fallToBack"));
        Host.Wait(0.6f);
        Assert.True(PlayerZ > z);
        // The blood clone's 1 s timer has run out within the 1.1 s waited.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<DestroyGameObj>());
        Host.Wait(0.9f);
        Assert.True(zombie.animation.IsPlaying("funnyWalk"));
    }

    [Fact]
    public void SeventhSwordHitSwitchesTheSwordOffAndTheNextZombieEndsTheRun()
    {
        StartRun();
        Touch(Tagged("effect")[0]);
        GameObject[] zombies = Tagged("zombie");
        for (int i = 7; i > 0; i--)
        {
            Assert.True(Host.player._isSword.activeSelf);
            // Zombies 7 down to 1 use the seven charges, one each.
            Touch(zombies[i]);
        }
        // The seventh hit turns the sword off without ending the run.
        Assert.False(Host.player._isSword.activeSelf);
        Assert.False(Host.failDialog.activeSelf);
        Touch(zombies[0]);
        Assert.False(Host.player.isRun);
        Assert.True(Host.failDialog.activeSelf);
    }

    [Fact]
    public void PauseStopsThePlayerAndZombiePlacementAndResumeGoesOn()
    {
        StartRun();
        Host.Run("PauseGame");
        Assert.True(Host.pausePanel.activeSelf);
        // Zombie placement stops with the pause.
        Assert.False(Host.player.rd.isRandom);
        float z = PlayerZ;
        Host.Wait(1);
        Assert.Equal(z, PlayerZ);
        Host.Run("ResumGame");
        Assert.False(Host.pausePanel.activeSelf);
        Assert.True(Host.player.rd.isRandom);
        Host.Wait(1);
        // One second of running after the resume gives 2 units.
        Assert.Equal(z + 2, PlayerZ, 3);
    }

    [Fact]
    public void PlayAgainReloadsTheGameKeepingTheBestAndBackMenuLoadsTheMenu()
    {
        StartRun();
        Host.Wait(2);
        Host.Run("PlayAgain");
        // 0.18 s is 9 steps and scene 2 is still shown; the 10th loads scene 1, and two more build
        // scene 2 again.
        Host.Wait(0.18f);
        Assert.Equal(2, Application.loadedLevel);
        Host.Wait(0.02f);
        Assert.Equal(1, Application.loadedLevel);
        Host.Wait(0.04f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("0 meter", Host.meter.text);
        // The first run lasted 2 s plus 2 s, 4 m, which stays the best.
        Assert.Equal(4, PlayerPrefs.GetFloat("Player Score"));
        Host.Run("backMenuMain");
        Host.Wait(0.2f);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void MapPieceJumpsTwoLengthsAheadAndTheRoadScrollsWithTime()
    {
        StartRun();
        GameObject[] maps = UnityEngine.Object.FindObjectsOfType<LoopMaps>().Select(m => m.gameObject).ToArray();
        Host.player.transform.position = new Vector3(0, 0, 40.5f);
        Engine.Step();
        // At z 40.5 the player has passed the first piece, which jumps from 0 to 80, two lengths
        // of 40; the second piece stays at 40.
        Assert.Equal(80, maps[0].transform.position.z);
        Assert.Equal(40, maps[1].transform.position.z);
        Assert.Equal(-Time.time * 2.5f, maps[0].renderer.material.mainTextureOffset.y);
    }

    [Fact]
    public void SpaceSavesAPngNamedByTheTime()
    {
        Host.Begin(dataPath);
        Host.Run("key Space");
        string file = Assert.Single(Directory.GetFiles(dataPath, "*.png"));
        Assert.Matches(@"\d{4}-\d\d-\d\d-\d\d-\d\d-\d\d\.png$", file);
        // 0x89 is the first byte of the PNG signature.
        Assert.Equal(0x89, File.ReadAllBytes(file)[0]);
    }

    [Fact]
    public void SpawningMakesAZombieEverySecondAndOneEnteringFinishStopsThePlayer()
    {
        StartRun();
        Host.Wait(0.5f);
        Func<GameObject[]> clones = () => Tagged("zombie").Where(z => z.name == "zombie(Clone)").ToArray();
        Assert.Equal(2, clones().Length);
        // Spawned zombies fall within 137.5 units either side of x 500.
        Assert.All(clones(), z => Assert.InRange(z.transform.position.x, 362.5f, 637.5f));
        UnityEngine.Object.FindObjectsOfType<Finish>()[0].transform.position = new Vector3(500, 0, 5);
        Host.Wait(1);
        Assert.Equal(3, clones().Length);
        // A spawned zombie entering Finish stops the player without showing the fail dialog.
        Assert.Contains("You lose", output.ToString());
        Assert.False(Host.player.isRun);
        Assert.False(Host.failDialog.activeSelf);
    }
}
