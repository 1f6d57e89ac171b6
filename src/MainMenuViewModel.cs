/*
 * Holds the in-game menu state that UI bindings read, and runs the level countdown. Each property
 * setter goes through SetProperty under the property's own name. Start registers the object with
 * BindingManager and OnDestroy removes it. Awake sets the static Instance and OnDisable clears it.
 * StartCountDownTime resets the finish state and starts the CountDown coroutine, which lowers
 * CountDownTime once per second of scaled game time. At zero, unless the player is already
 * parking, parked or dead, the run is marked GameFailNoParking and MyPlayerProvider is told.
 */
using System.Collections;
using Gravity.DataBinding;
using UnityEngine;

/// <summary>
/// The in-game menu: the level's mission and content, which parking spot is left, and the level
/// countdown. When the countdown runs out while the car still drives, the run stops and fails
/// for want of parking.
/// </summary>
public class MainMenuViewModel : BindableMonoBehaviour
{
    /// <summary>
    /// Name under which Start registers this object as a binding source.
    /// </summary>
    private const string BindingName = "MainMenuViewModel";

    public enum GameState
    {
        None,
        ShowMission,
        Run,
    }

    public enum GameFinishState
    {
        None,
        GameFailNoParking,
    }

    #region Data Binding
    private GameState curGameState;
    public GameState CurGameState
    {
        get { return curGameState; }
        set { SetProperty(ref curGameState, value, "CurGameState"); }
    }

    private GameFinishState curGameFinishState;
    public GameFinishState CurGameFinishState
    {
        get { return curGameFinishState; }
        set { SetProperty(ref curGameFinishState, value, "CurGameFinishState"); }
    }

    private AnimatorTrigger missionEffect = new AnimatorTrigger();
    public AnimatorTrigger MissionEffect
    {
        get { return missionEffect; }
        set { SetProperty(ref missionEffect, value, "MissionEffect"); }
    }

    private bool checkFail;
    public bool CheckFail
    {
        get { return checkFail; }
        set { SetProperty(ref checkFail, value, "CheckFail"); }
    }

    private bool missionOpen;
    public bool MissionOpen
    {
        get { return missionOpen; }
        set { SetProperty(ref missionOpen, value, "MissionOpen"); }
    }

    private bool missionPeopleFail;
    public bool MissionPeopleFail
    {
        get { return missionPeopleFail; }
        set { SetProperty(ref missionPeopleFail, value, "MissionPeopleFail"); }
    }

    private bool missionGoodsFail;
    public bool MissionGoodsFail
    {
        get { return missionGoodsFail; }
        set { SetProperty(ref missionGoodsFail, value, "MissionGoodsFail"); }
    }

    private string levelContent;
    public string LevelContent
    {
        get { return levelContent; }
        set { SetProperty(ref levelContent, value, "LevelContent"); }
    }

    private bool rightParking;
    public bool RightParking
    {
        get { return rightParking; }
        set { SetProperty(ref rightParking, value, "RightParking"); }
    }

    /// <summary>
    /// Whole seconds left on the level countdown.
    /// </summary>
    private int countDownTime;
    public int CountDownTime
    {
        get { return countDownTime; }
        set { SetProperty(ref countDownTime, value, "CountDownTime"); }
    }
    #endregion

    private Coroutine countDownTask;

    private static MainMenuViewModel instance;

    public static MainMenuViewModel Instance
    {
        get
        {
            // After OnDisable clears the field, the next read searches the scene again and logs
            // when nothing is found, returning null.
            if (!instance)
            {
                instance = FindObjectOfType(typeof(MainMenuViewModel)) as MainMenuViewModel;
                if (!instance)
                {
                    Debug.Log("Can not find MainMenuViewModel instance");
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        BindingManager.Instance.AddSource(this, BindingName);
    }

    private void OnDisable()
    {
        instance = null;
    }

    private void OnDestroy()
    {
        BindingManager.Instance.RemoveSource(this);
    }

    /// <summary>
    /// Starts the level's countdown, replacing one that is running.
    /// </summary>
    public void StartCountDownTime(int seconds)
    {
        // Stopping the old coroutine first keeps two countdowns from both lowering CountDownTime.
        if (countDownTask != null)
        {
            StopCoroutine(countDownTask);
        }
        // Clears a fail left over from an earlier run before the new countdown begins.
        CurGameFinishState = GameFinishState.None;
        CountDownTime = seconds;
        countDownTask = StartCoroutine(CountDown());
    }

    private IEnumerator CountDown()
    {
        // With seconds = 3 the value goes 2, 1, 0 after three one-second waits. With 0 or less the
        // loop is skipped, and since a coroutine runs up to its first yield at once, the mode
        // check happens inside StartCountDownTime.
        while (CountDownTime > 0)
        {
            yield return new WaitForSeconds(1f);
            CountDownTime--;
        }
        // Cleared so a later StartCountDownTime does not try to stop a coroutine that has
        // finished.
        countDownTask = null;
        // A car parking, parked or dead has ended its run already.
        var mode = MyPlayerProvider.Instance.MyMode;
        if (mode == MyPlayerProvider.Mode.Parking || mode == MyPlayerProvider.Mode.ParkOver || mode == MyPlayerProvider.Mode.Die)
        {
            yield break;
        }
        // The fail state is set before the player provider is told, so whatever OnCountDownOver
        // sets off already sees GameFailNoParking.
        CurGameFinishState = GameFinishState.GameFailNoParking;
        MyPlayerProvider.Instance.OnCountDownOver();
    }
}
