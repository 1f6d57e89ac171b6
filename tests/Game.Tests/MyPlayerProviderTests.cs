/*
 * Drive sets up one level for these tests and then lets them act on it. Level gives the game a
 * fresh preferences folder, resets the engine and clears the recorded events. It then writes the
 * level and car into the shared player profile, hooks three listeners that append to Events,
 * builds the scene and steps one frame. Tests then play the run through Start, Hold, Release and
 * Run, and check the car's mode and position, the main menu view model, the named audio sources
 * and Events. Restore puts the profile and listeners back, and every test class calls it from
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gravity.GameEvent;
using Gravity.ShootArrow;
using LantaNix;
using UnityEngine;
using Xunit;

// The scene Game at a level, built by the host's scene code, the player's finger, and the events
// a run raises.
public static class Drive
{
    /// <summary>
    /// Fixed step of one sixtieth of a second, which Run passes to TestScene.Run along with the
    /// duration.
    /// </summary>
    public const float Frame = 1f / 60;
    /// <summary>
    /// Shared by all tests and cleared only by Level, so each test sees just the events raised
    /// since its own Level call, in the order they were raised.
    /// </summary>
    public static readonly List<object> Events = new List<object>();
    /// <summary>
    /// The three handlers are held in static fields so the same delegate instances go to
    /// AddListener in Level and to RemoveListener in Restore.
    /// </summary>
    static readonly Action<OnDieEvent> die = Events.Add;
    static readonly Action<OnInRiverEvent> river = Events.Add;
    static readonly Action<OnParkingEvent> parking = Events.Add;

    public static MyPlayerProvider Level(int level, string car = "1001")
    {
        // No saved settings: sound and vibration on.
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        Engine.Reset();
        // Cleared before the listeners are added, so nothing from a previous test stays in the
        // list.
        Events.Clear();
        PlayerCharacter.Instance.PlayerMsg.GameLevel = level;
        PlayerCharacter.Instance.PlayerMsg.CarModelID = car;
        EventManager.Instance.AddListener(die);
        EventManager.Instance.AddListener(river);
        EventManager.Instance.AddListener(parking);
        GameScene.Build();
        // One frame is stepped after the build, before the test gets the car.
        Engine.Step(Frame);
        return MyPlayerProvider.Instance;
    }

    /// <summary>The inspector's StartGame, then the mission shown and the run begun.</summary>
    public static void Start()
    {
        // The first test sees the mission at 1.55 s and the run under way by 3.55 s, so 3.6 s puts
        // Start past both phases.
        MyGameManager.Instance.StartGame();
        Run(3.6f);
    }

    public static void Run(float seconds) { TestScene.Run(seconds, Frame); }

    /// <summary>
    /// The touch at screen point (360, 900) is ended only by Release, so a run of its own after
    /// Hold still has the finger down.
    /// </summary>
    public static void Hold(float seconds) { Input.SetTouch(new Vector2(360, 900)); Run(seconds); }

    public static void Release(float seconds) { Input.EndTouch(); Run(seconds); }

    public static AudioSource Sound(string name)
    {
        // Matches a direct child of the audio manager by exact name. Linq's First throws if no
        // child has that name.
        return GameAudioManager.Instance.transform.Cast<Transform>().First(t => t.name == name).GetComponent<AudioSource>();
    }

    /// <summary>A new player's level and car again, and no listener or connection left behind.</summary>
    public static void Restore()
    {
        Engine.Reset();
        // The null-conditional call shuts the client down only if one exists.
        NetworkCore.Instance.Client?.Shutdown("");
        PlayerCharacter.Instance.PlayerMsg.GameLevel = 0;
        // Puts the first shop car back, the car a new player owns and drives.
        PlayerCharacter.Instance.PlayerMsg.CarModelID = GameDataSet.Instance.carShopItems[0].id;
        EventManager.Instance.RemoveListener(die);
        EventManager.Instance.RemoveListener(river);
        EventManager.Instance.RemoveListener(parking);
    }
}

/// <summary>
/// xUnit makes a new instance for each test and disposes it afterwards, so Restore runs after every
/// test, passed or failed.
/// </summary>
public class MyPlayerProviderTests : IDisposable
{
    public void Dispose() { Drive.Restore(); }

    [Fact]
    public void StartGameShowsTheMissionAtTheMissionPointThenRunsWithTheCountdown()
    {
        // After 1.55 s the car waits at z 5 with the mission shown and its first sound playing.
        // After 2 s more it runs with a 40-second countdown and the looping scene sound.
        var car = Drive.Level(0);
        var menu = MainMenuViewModel.Instance;
        MyGameManager.Instance.StartGame();
        Drive.Run(1.55f);
        Assert.Equal(5, car.transform.position.z, 3);
        Assert.Equal(MainMenuViewModel.GameState.ShowMission, menu.CurGameState);
        Assert.True(Drive.Sound("Au_Mission_01").isPlaying);
        Assert.False(menu.CheckFail);

        Drive.Run(2);
        Assert.Equal(MyPlayerProvider.Mode.Run, car.MyMode);
        Assert.Equal(MainMenuViewModel.GameState.Run, menu.CurGameState);
        Assert.Equal(40, menu.CountDownTime);
        Assert.True(Drive.Sound("Au_Mission_02").isPlaying);
        Assert.True(Drive.Sound("Au_scene_01").isPlaying && Drive.Sound("Au_scene_01").loop);
    }

    [Fact]
    public void ACarShortOfTheMissionShowsWhatIsShortAndDoesNotRun()
    {
        // Level 3 with the default car fails both the people and the goods check. The car stays in
        // Prepare and the mission panel stays up.
        var car = Drive.Level(3);
        Drive.Start();
        Assert.True(MainMenuViewModel.Instance.CheckFail && MainMenuViewModel.Instance.MissionPeopleFail && MainMenuViewModel.Instance.MissionGoodsFail);
        Assert.Equal(MyPlayerProvider.Mode.Prepare, car.MyMode);
        Assert.Equal(MainMenuViewModel.GameState.ShowMission, MainMenuViewModel.Instance.CurGameState);
    }

    [Fact]
    public void ASlopeAtSpeedLaunchesTheCarOverTheRiverAndItLandsAndDrivesOn()
    {
        var car = Drive.Level(1);
        Drive.Start();
        // Holding for 2.8 s from the start brings the car to the slope fast enough to be in the
        // air by then.
        Drive.Hold(2.8f);
        Assert.Equal(MyPlayerProvider.Mode.Flying, car.MyMode);
        Drive.Run(1.2f);
        Assert.Equal(MyPlayerProvider.Mode.Run, car.MyMode);
        Assert.Empty(Drive.Events);
        // Landed past the river's far end at 40 + RiverLength, with no die, river or parking event
        // raised.
        Assert.True(car.transform.position.z > 40 + GameScene.RiverLength);
        float z = car.transform.position.z;
        Drive.Run(0.5f);
        // More than 9 units in 0.5 s, that is above 18 units a second after landing.
        Assert.True(car.transform.position.z > z + 9);
    }

    [Fact]
    public void ASlowCarDrownsInTheRiverFallsOnItsBedAndRevivesOnTheTileAfter()
    {
        var car = Drive.Level(1);
        Drive.Start();
        // Taken before the loop, so the check below finds exactly one vibration from the drowning.
        int vibrations = Handheld.vibrations;
        // Short pushes keep it well under 0.7 of full speed, so the slope does not launch it.
        for (int i = 0; i < 10 && Drive.Events.Count == 0; i++)
        {
            Drive.Hold(0.5f);
            Drive.Release(0.5f);
        }
        // Single also proves the river event is the only one raised up to this point.
        Assert.IsType<OnInRiverEvent>(Drive.Events.Single());
        Assert.Equal(MyPlayerProvider.Mode.Die, car.MyMode);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        // The die event comes 1.5 s after the river event, so Last is checked rather than First.
        Drive.Run(1.5f);
        Assert.IsType<OnDieEvent>(Drive.Events.Last());

        EventManager.Instance.TriggerEvent(new OnResurgenceEvent { skipFloor = true });
        Assert.Equal(MyPlayerProvider.Mode.Run, car.MyMode);
        // Reviving with skipFloor puts the car half a piece past the river's end, at height 2 *
        // SlopeRise, in Run mode at once.
        Assert.Equal(new Vector3(0, 2 * GameScene.SlopeRise, 40 + GameScene.RiverLength + GameScene.PieceLength / 2), car.transform.position);
        Drive.Run(0.5f);
        Assert.True(car.transform.position.z > 51);
    }

    [Fact]
    public void ACrashOnTheFirstTileRevivesOnTheTileAfter()
    {
        var car = Drive.Level(0);
        Drive.Start();
        // The crash event is raised directly, with no traffic involved.
        EventManager.Instance.TriggerEvent(new OnCrashEvent());
        Assert.Equal(MyPlayerProvider.Mode.Die, car.MyMode);
        EventManager.Instance.TriggerEvent(new OnResurgenceEvent { skipFloor = true });
        Assert.Equal(MyPlayerProvider.Mode.Run, car.MyMode);
        // Revives at z 25, further on than the 5 where the run begins.
        Assert.Equal(25, car.transform.position.z, 3);
    }

    [Fact]
    public void AJumpThatFallsShortEndsInTheRiver()
    {
        var car = Drive.Level(1);
        Drive.Start();
        // 2.5 s of hold is shorter than the 2.8 s that clears the river. The car still takes off,
        // but after 1 s more it has come down in the river.
        Drive.Hold(2.5f);
        Drive.Release(0.5f);
        Assert.Equal(MyPlayerProvider.Mode.Flying, car.MyMode);
        Drive.Run(1);
        // First rather than Single, as the die event can follow within the same second.
        Assert.IsType<OnInRiverEvent>(Drive.Events.First());
        Assert.Equal(MyPlayerProvider.Mode.Die, car.MyMode);
    }

    [Fact]
    public void TrafficHittingTheCarEndsTheRunWithTheCrashEffect()
    {
        var car = Drive.Level(3, "1002");
        bool crashed = false;
        // The flag records when the crash effect's SetEvent handler is invoked.
        car.CrashEffect.SetEvent += () => crashed = true;
        int vibrations = Handheld.vibrations;
        Drive.Start();
        // Stopped across the first car road's lane.
        Drive.Hold(1.5f);
        Drive.Release(1.5f);
        // Precision 0 only requires z to round to 25.
        Assert.Equal(25, car.transform.position.z, 0);
        // Waits up to 20 half-seconds, ten seconds in all, and stops as soon as the crash effect
        // has fired.
        for (int i = 0; i < 20 && !crashed; i++) Drive.Run(0.5f);
        Assert.True(crashed);
        Assert.Equal(MyPlayerProvider.Mode.Die, car.MyMode);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        // The countdown running out after the crash fails nothing and throws nothing.
        Assert.Empty(TestScene.Logged(() => Drive.Run(50)));
        Assert.Equal(0, MainMenuViewModel.Instance.CountDownTime);
        Assert.Equal(MainMenuViewModel.GameFinishState.None, MainMenuViewModel.Instance.CurGameFinishState);
        // The stopped road and the pooled cars go quietly with the scene.
        Assert.Empty(TestScene.Logged(Engine.Reset));
    }
}
