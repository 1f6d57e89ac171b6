/*
 * Moves the player car along waypoint paths built from the ground tiles, using DOTween path
 * tweens, and switches between tweened running, physics-driven flight and death by turning the
 * rigidbody's kinematic flag and constraints on and off. Prepare builds the whole-level path with
 * a timeScale of zero. Land, the skip-floor branch of OnResurgence and CreateParkingTweener each
 * build a fresh tween from a slice of the same per-tile waypoint table. The mode field decides
 * when touch input is read, when landing probes run and whether Fail triggers kill the car.
 * Listeners added in Awake are removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Gravity.DataBinding;
using Gravity.GameEvent;
using Gravity.ShootArrow;
using UnityEngine;
using LantaNix;
using EventManager = Gravity.GameEvent.EventManager;

[RequireComponent(typeof(MyPlayerMover))]
public class MyPlayerProvider : BindableMonoBehaviour
{
    #region mode

    /// <summary>
    /// Update reads touch input only in Run and Goal, runs the landing probes only in Flying, and
    /// OnTriggerEnter ignores Fail triggers only in Parking.
    /// </summary>
    public enum Mode
    {
        None,
        Prepare,
        Run,
        Die,
        Goal,
        Parking,
        Flying,
        ParkOver,
    }

    #endregion

    #region 字段属性库

    private MyPlayerMover playerMover;
    private Mode mode;

    public Mode MyMode
    {
        get => mode;
        set => mode = value;
    }

    /// <summary>
    /// The active path tween. It becomes null after any death or take-off, until Land or the
    /// skip-floor branch of OnResurgence builds a new one.
    /// </summary>
    private Tweener tweener;

    public Tweener PlayerTweener => tweener;
    /// <summary>
    /// Only Land creates this half-second turn toward the first waypoint. It is killed at the first
    /// waypoint change or whenever the path tween is torn down.
    /// </summary>
    private Tweener lookAtTweener;

    /// <summary>
    /// Each tile is paired with its world-space waypoints in the order of GroundPoints. Land,
    /// OnResurgence and GetDieFloorByPos treat this enumeration order as the tile order along the
    /// road.
    /// </summary>
    private Dictionary<GroundItem, List<Vector3>> groundItems;

    [SerializeField] private CPC_CameraPath leftCpcPath;
    [SerializeField] private CPC_CameraPath rightCpcPath;
    /// <summary>
    /// This is the number of Bézier samples per parking curve. With 4, the samples are taken at t =
    /// 0.25, 0.5, 0.75 and 1, and the curve start at t = 0 is skipped.
    /// </summary>
    public int segments;
    [SerializeField] Transform carParent;
    [SerializeField] Transform smoke;
    public PlayerTrace playerTrace;

    // 是否成功停的车
    public bool ParkingSuccess { get; set; }

    private bool smokeEffect = true;

    public bool SmokeEffect
    {
        get => smokeEffect;
        // SetProperty is used so bound views are notified of the change.
        set => SetProperty(ref smokeEffect, value);
    }
    /// <summary>
    /// Start registers this object as a binding source under this name.
    /// </summary>
    private static string bindName = "MyPlayerProvider";

    #endregion

    #region 单例

    private static MyPlayerProvider instance;

    public static MyPlayerProvider Instance
    {
        get
        {
            // The implicit UnityEngine.Object bool conversion treats a destroyed instance as
            // missing, just like null.
            if (instance == false)
            {
                // This falls back to a scene search and can still return null, after logging the
                // message.
                instance = FindObjectOfType(typeof(MyPlayerProvider)) as MyPlayerProvider;
                if (instance == false)
                {
                    Debug.Log("Can not find MyPlayerProvider instance");
                }
            }

            return instance;
        }
    }

    #endregion

    #region 检测玩家输入

    /// <summary>
    /// 上一个tap点，基准tap点，当前tap点
    /// </summary>
    Vector2 prevTouchPos, touchPos;

    /// <summary>
    /// 当前屏幕Width
    /// </summary>
    float screenWidth;

    /// <summary>
    /// 当前屏幕height
    /// </summary>
    float screenHeight;

    /// <summary>
    /// 基准tap pos
    /// </summary>
    private Vector2 baseTouchPos;

    /// <summary>
    /// 保持操作时长
    /// </summary>
    private float touchTime;

    /// <summary>
    /// This holds the touch phase from the last frame that polled input. Notify forwards it
    /// together with the vectors below.
    /// </summary>
    TouchInfo touchInfo = TouchInfo.None;

    /// <summary>
    /// 当前opration行驶方向
    /// </summary>
    Vector2 normalizedDistanceToDrag;
    Vector2 normalizedDistanceToPrevTapPos;

    #endregion

    private Rigidbody rigidbody;
    /// <summary>
    /// Set one second after take-off. Until then, Update skips the floor probes during flight.
    /// </summary>
    private bool isFlying = false;
    /// <summary>
    /// This is the tile that the skip-floor resurgence restarts after. It is cleared once the car
    /// is back on the road.
    /// </summary>
    private Transform dieFloor; //死亡地面

    private EventManager eventManager;
    private AnimatorTrigger crashEffect;

    public AnimatorTrigger CrashEffect
    {
        get => crashEffect;
        set => SetProperty(ref crashEffect, value);
    }

    #region 生命周期

    private List<Vector3> leftParkingPaths;
    private List<Vector3> rightParkingPaths;

    /// <summary>
    /// Assigning instance here spares the Instance getter a scene search.
    /// </summary>
    private void Awake()
    {
        instance = this;
        eventManager = EventManager.Instance;
        playerMover = GetComponent<MyPlayerMover>();
        screenWidth = Screen.width;
        screenHeight = Screen.width;
        rigidbody = gameObject.GetComponent<Rigidbody>();
        // This needs segments and both curve references already deserialized, which is the case by
        // Awake.
        CreateParkingPath();
        // 玩家只能和Goal发生一次交互
        eventManager.AddListenerOnce<OnGoalEvent>(OnGoal);
        eventManager.AddListener<OnCrashEvent>(OnCrash);
        eventManager.AddListener<OnChangeCarModelEvent>(OnChangeCarModel);
        eventManager.AddListener<OnResurgenceEvent>(OnResurgence);
        crashEffect = new AnimatorTrigger();
    }

    private void Start()
    {
        RefreshCarModel();
        playerTrace.Deactivate();
        BindUtility.AddSource(this, bindName);
    }

    /// <summary>
    /// The car rolls to z = 5 over 1.5 s. It then shows the mission, and either starts Run 2 s
    /// later or leaves the failure flag raised when the car cannot carry the mission.
    /// </summary>
    public void ShowMission()
    {
        transform.DOMoveZ(5f, 1.5f).SetEase(Ease.InOutQuart).OnComplete(() =>
        {
            GameAudioManager.Instance.PlaySingleAudio("Au_Mission_01");
            MainMenuViewModel.Instance.CurGameState = MainMenuViewModel.GameState.ShowMission;
            MainMenuViewModel.Instance.MissionEffect.SetTrigger();
            if (CheckCar2Mission())
            {
                Utils.DelayCallBack(() =>
                {
                    MainMenuViewModel.Instance.CurGameState = MainMenuViewModel.GameState.Run;
                    MainMenuViewModel.Instance.MissionOpen = false;
                    Run();
                }, 2f);
            }
            else
            {
                MainMenuViewModel.Instance.CheckFail = true;
            }
        });
    }

    /// <summary>
    /// The check passes only when both the people and goods capacities reach the level's needs. For
    /// example, a car with 4 people and 2 goods against a mission needing 4 and 3 fails on goods
    /// only, so it returns false.
    /// </summary>
    public bool CheckCar2Mission()
    {
        var result = false;
        var carShopItem = GameDataSet.Instance.GetCarShopItem(PlayerCharacter.Instance.CarModelID);
        var levelMissionItem = GameDataSet.Instance.GetLevelMissionItem(PlayerCharacter.Instance.GameLevel);
        MainMenuViewModel.Instance.MissionPeopleFail = carShopItem.peopleNum < levelMissionItem.peopleNum;
        MainMenuViewModel.Instance.MissionGoodsFail = carShopItem.goodsNum < levelMissionItem.goodsNum;
        if (carShopItem.peopleNum >= levelMissionItem.peopleNum && carShopItem.goodsNum >= levelMissionItem.goodsNum)
        {
            result = true;
        }

        MainMenuViewModel.Instance.CheckFail = !result;
        return result;
    }

    /// <summary>
    /// The curve samples are stored as offsets. CreateParkingTweener adds the car's position to
    /// them when parking starts.
    /// </summary>
    private void CreateParkingPath()
    {
        leftParkingPaths = new List<Vector3>();
        rightParkingPaths = new List<Vector3>();
        var increaseDeltaTime = 1f / segments;
        for (int i = 0; i < segments; i++)
        {
            leftParkingPaths.Add(leftCpcPath.GetBezierPosition(0, increaseDeltaTime * (i + 1)));
            rightParkingPaths.Add(rightCpcPath.GetBezierPosition(0, increaseDeltaTime * (i + 1)));
        }
    }

    private void OnChangeCarModel(OnChangeCarModelEvent e)
    {
        RefreshCarModel();
    }

    /// <summary>
    /// Mode becomes Goal, so touch input is still read after the goal event.
    /// </summary>
    private void OnGoal(OnGoalEvent e)
    {
        baseTouchPos = prevTouchPos;
        mode = Mode.Goal;
        playerTrace.Deactivate();
    }

    private void OnDisable()
    {
        // This clears the static reference, so the next Instance access searches the scene again.
        instance = null;
    }

    private void OnDestroy()
    {
        eventManager.RemoveListener<OnGoalEvent>(OnGoal);
        eventManager.RemoveListener<OnCrashEvent>(OnCrash);
        eventManager.RemoveListener<OnChangeCarModelEvent>(OnChangeCarModel);
        eventManager.RemoveListener<OnResurgenceEvent>(OnResurgence);
        BindUtility.RemoveSource(this);
    }

    /// <summary>
    /// 游戏准备
    /// </summary>
    public void Prepare()
    {
        playerMover.Prepare();
        // Rotation about X stays free while the tweened path steers the car.
        rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        // This must run before any death or resurgence, because it fills groundItems.
        InitPlayerTweener(); //初始化玩家贝塞尔动画
        mode = Mode.Prepare;
    }

    /// <summary>
    /// Without skipFloor, the stored tween is resumed where it was. With skipFloor, the car jumps
    /// past dieFloor and a new tween is built from the following tile onward.
    /// </summary>
    private void OnResurgence(OnResurgenceEvent e)
    {
        if (!e.skipFloor)
        {
            tweener.Play();
            mode = Mode.Run;
            playerMover.OnLand();
            dieFloor = null;
        }
        else
        {
            // With no recorded die floor nothing is rebuilt, and the mode stays Die.
            if (dieFloor == null)
                return;
            rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            //获得最后一个死亡地面的index
            var curIndex = groundItems.Keys.ToList().IndexOf(dieFloor.GetComponentInParent<GroundItem>());
            var points = groundItems.Values.ToList();
            // If dieFloor is tile 2 of 5, this removes tiles 0–2 and keeps tiles 3 and 4.
            points.RemoveRange(0, curIndex + 1);
            var wps = new List<Vector3>();
            // 将坐标数据合并
            foreach (var item in points)
            {
                wps.AddRange(item);
            }

            // 计算总消耗时间
            var totalDistance = 0f;
            for (int i = 0, count = wps.Count - 1; i < count; i++)
            {
                totalDistance += Vector3.Distance(wps[i], wps[i + 1]);
            }

            // Duration is the time at averageMaxSpeed. For example, 60 units at 20 gives 3 s, and
            // with timeScale set to CurrentSpeed 0.5 it plays over 6 s.
            var time = totalDistance / playerMover.averageMaxSpeed;
            if (e.skipFloor)
            {
                transform.position = wps.FirstOrDefault();
                // This needs at least two waypoints in the remaining tiles.
                transform.LookAt(wps[1]);
            }

            // The arguments are linear segments between the points, full 3D movement, path
            // resolution 2 and a red gizmo colour.
            tweener = transform.DOPath(wps.ToArray(), time, PathType.Linear, PathMode.Full3D, 2,
                Color.red);
            tweener.SetEase(Ease.Linear);
            // v is the index of the waypoint just reached. The car faces the next one, and the
            // last waypoint has none to face.
            tweener.onWaypointChange = (v) =>
            {
                if (v < wps.Count - 1)
                {
                    transform.LookAt(wps[v + 1]);
                }
            };
            tweener.timeScale = playerMover.CurrentSpeed;
            mode = Mode.Run;
            playerMover.OnLand();
            dieFloor = null;
        }
    }

    /// <summary>
    /// 开始跑步
    /// </summary>
    public void Run()
    {
        mode = Mode.Run;
        MainMenuViewModel.Instance.StartCountDownTime(MyGroundManager.Instance.levelConfigitem.finishTime);
        GameAudioManager.Instance.PlaySingleAudio("Au_Mission_02");
        GameAudioManager.Instance.PlaySingleLoopAudio("Au_scene_01", true);
    }

    /// <summary>
    /// 死亡触发
    /// </summary>
    public void Die()
    {
        tweener.Pause();
        tweener.Kill();
        tweener = null;
        if (lookAtTweener != null)
        {
            lookAtTweener.Pause();
            lookAtTweener.Kill();
            lookAtTweener = null;
        }

        rigidbody.isKinematic = false;
        mode = Mode.Die;
        EventManager.Instance.TriggerEvent(new OnDieEvent());
        GetDieFloor();
    }

    /// <summary>
    /// 玩家进入水区
    /// </summary>
    public void InRiver()
    {
        // No path tween when a jump falls short into the water.
        tweener?.Pause();
        tweener?.Kill();
        tweener = null;
        if (lookAtTweener != null)
        {
            lookAtTweener.Pause();
            lookAtTweener.Kill();
            lookAtTweener = null;
        }

        rigidbody.isKinematic = false;
        mode = Mode.Die;
        EventManager.Instance.TriggerEvent(new OnInRiverEvent());
        GetDieFloor();
        Utils.Vibrate();
    }

    /// <summary>
    /// 死在玩家自己手里
    /// </summary>
    public void OnDie()
    {
        tweener.Pause();
        tweener.Kill();
        tweener = null;
        if (lookAtTweener != null)
        {
            lookAtTweener.Pause();
            lookAtTweener.Kill();
            lookAtTweener = null;
        }

        rigidbody.isKinematic = false;
        mode = Mode.Die;
        GetDieFloor();
    }

    /// <summary>
    /// 倒计时结束
    /// </summary>
    public void OnCountDownOver()
    {
        // This only pauses, so the tween can still be resumed.
        tweener.Pause();
    }

    /// <summary>
    /// 挂了
    /// </summary>
    private void OnCrash(OnCrashEvent e)
    {
        // Clearing all constraints lets the crashed car tumble freely.
        rigidbody.constraints = RigidbodyConstraints.None;
        rigidbody.isKinematic = false;
        mode = Mode.Die;
        tweener.Pause();
        tweener.Kill();
        tweener = null;
        if (lookAtTweener != null)
        {
            lookAtTweener.Pause();
            lookAtTweener.Kill();
            lookAtTweener = null;
        }

        GetDieFloor();
        crashEffect.SetTrigger();
        Utils.Vibrate();
    }

    /// <summary>
    /// 获得死亡地面
    /// 死亡记录上一个面的道路
    /// </summary>
    private void GetDieFloor()
    {
        GetDieFloorByPos();
    }

    /// <summary>
    /// pos查询最后一个死亡地面
    /// </summary>
    private void GetDieFloorByPos()
    {
        // First, find the first tile whose last waypoint is not behind the car; empty lists count
        // as z = 0. Then walk forward to the first plain tile. Example: with the car on tile 2,
        // tiles 2 and 3 as side roads and tile 4 plain, dieFloor ends as tile 3. If the car is
        // past every tile, dieFloor keeps its previous value.
        var lastZValue = transform.position.z;
        int i = 0;
        foreach (var item in groundItems)
        {
            if (item.Value.LastOrDefault().z < lastZValue)
            {
                i++;
            }
            else
            {
                dieFloor = item.Key.transform;
                break;
            }
        }

        var keysList = new List<GroundItem>(groundItems.Keys);
        for (int j = i, allCount = keysList.Count; j < allCount; j++)
        {
            // Continuing from that tile, the first plain road, or a tile with no config, ends the
            // search. The die floor becomes the tile just before it, or tile 0 itself when the
            // plain tile is tile 0.
            if (keysList[j].roadConfigData == null || keysList[j].roadConfigData.SideRoadType == SideRoadType.None &&
                keysList[j].roadConfigData.type != GroundRoadType.RiverRoad)
            {
                dieFloor = keysList[Mathf.Max(j - 1, 0)].transform;
                break;
            }
        }
    }

    /// <summary>
    /// 初始化player贝塞尔轨迹动画
    /// </summary>
    private void InitPlayerTweener()
    {
        //将GroundPoints集合所有值,合并到List<Vector3> wps中
        var MyGroundPoints = MyGroundManager.Instance.GroundPoints;
        groundItems = new Dictionary<GroundItem, List<Vector3>>();
        var wps = new List<Vector3>();

        foreach (var item in MyGroundPoints)
        {
            for (int i = 0, listCount = item.Value.Count; i < listCount; i++)
            {
                // This converts the tile-local points to world positions in place, in the lists
                // GroundPoints holds.
                item.Value[i] += item.Key.transform.position;
            }

            wps.AddRange(item.Value);
            // A tile that appears twice would make Add throw.
            groundItems.Add(item.Key.GetComponent<GroundItem>(), item.Value);
        }

        // 计算总消耗时间
        var totalDistance = 0f;
        for (int i = 0, count = wps.Count - 1; i < count; i++)
        {
            totalDistance += Vector3.Distance(wps[i], wps[i + 1]);
        }

        var time = totalDistance / playerMover.averageMaxSpeed;

        tweener = transform.DOPath(wps.ToArray(), time, PathType.Linear, PathMode.Full3D, 2, Color.red);
        tweener.SetEase(Ease.Linear);
        tweener.onWaypointChange = (v) =>
        {
            if (v < wps.Count - 1)
            {
                transform.LookAt(wps[v + 1]);
            }
        };
        // The tween is fully built but does not advance while its timeScale is zero.
        tweener.timeScale = 0f;
    }

    /// <summary>
    /// 初始化player贝塞尔泊车轨迹tweener动画
    /// </summary>
    public void CreateParkingTweener(bool right)
    {
        tweener.Pause();
        tweener.Kill();
        tweener = null;
        if (lookAtTweener != null)
        {
            lookAtTweener.Pause();
            lookAtTweener.Kill();
            lookAtTweener = null;
        }

        var wps = right ? rightParkingPaths : leftParkingPaths;
        for (int i = 0, allCount = wps.Count; i < allCount; i++)
        {
            wps[i] += transform.position;
        }

        // With averageMaxSpeed 20 and CurrentSpeed 0.5, the final point moves 1 unit forward.
        wps[wps.Count - 1] += Vector3.forward * playerMover.averageMaxSpeed * playerMover.CurrentSpeed / 10;
        //计算总路程
        // 计算总消耗时间
        var totalDistance = 0f;
        for (int i = 0, count = wps.Count - 1; i < count; i++)
        {
            totalDistance += Vector3.Distance(wps[i], wps[i + 1]);
        }

        // For 10 units at averageMaxSpeed 20, this gives 1 s × 2 = 2 s at timeScale 1. Then
        // timeScale is set to CurrentSpeed.
        tweener = transform.DOPath(wps.ToArray(), totalDistance / playerMover.averageMaxSpeed * 2, PathType.Linear,
            PathMode.Full3D, 2, Color.red);
        tweener.SetEase(Ease.OutCubic);
        tweener.onWaypointChange = (v) =>
        {
            if (v < wps.Count - 1)
            {
                transform.LookAt(wps[v + 1]);
            }
        };
        tweener.timeScale = playerMover.CurrentSpeed;
        tweener.OnComplete(() =>
        {
            MyMode = Mode.ParkOver;
            eventManager.TriggerEvent(new OnParkingEvent() {success = ParkingSuccess});
        });
    }

    /// <summary>
    /// 初始化MyPlayerMover
    /// </summary>
    public void Init()
    {
        playerMover.Init();
    }

    #endregion

    #region 反馈玩家输入

    /// <summary>
    /// 更新角色操作信息
    /// </summary>
    /// <param name="touchInfo"></param>
    /// <param name="normalizedDistanceToDrag"></param>
    /// <param name="normalizedDistanceToPrevTapPos"></param>
    /// <param name="touchTime"></param>
    public void UpdateOperationState(TouchInfo touchInfo, Vector2 normalizedDistanceToDrag,
        Vector2 normalizedDistanceToPrevTapPos, float touchTime)
    {
        playerMover.UpdateUpdateOperationState(touchInfo, normalizedDistanceToDrag,
            normalizedDistanceToPrevTapPos, touchTime);
    }

    private void Update()
    {
        // Goal keeps input flowing after the goal event. Every other mode ignores touches.
        if (mode == Mode.Run || mode == Mode.Goal)
        {
            touchInfo = TapUtility.GetTouchInfo();
            if (touchInfo != TouchInfo.None)
            {
                OnTap(touchInfo);
            }
        }

        if (mode != Mode.Flying)
        {
            return;
        }

        // The probe casts a 0.5-sized sphere down 1 unit from one unit above the car, first 0.37
        // behind and then 0.37 ahead, against the Floor layer. The first hit lands the car.
        var pos = transform.position + Vector3.up;
        var size = Vector3.one * 0.5f;
        var length = 1f;
        Transform hitFloor = null;
        var isSingleHit = false;
        if (isFlying)
        {
            if ((hitFloor = ObjectSearcher.RaycastHit(ObjectSearcher.Form.Sphere,
                    pos + Vector3.back * 0.37f, size, Vector3.down, length,
                    LayerMask.GetMask("Floor"))) != null)
            {
                isSingleHit = true;
            }
            else if ((hitFloor = ObjectSearcher.RaycastHit(ObjectSearcher.Form.Sphere,
                pos + Vector3.forward * 0.37f, size, Vector3.down, length,
                LayerMask.GetMask("Floor"))) != null)
            {
                isSingleHit = true;
            }

            if (isSingleHit)
            {
                isFlying = false;
                Land(hitFloor);
            }
        }
    }

    /// <summary>
    /// Constraints are restored 0.1 s later, and a new path tween starts from the tile after the
    /// one that was hit.
    /// </summary>
    private void Land(Transform hitFloor)
    {
        Utils.DelayCallBack(() => { rigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ; }, 0.1f);
        var curIndex = groundItems.Keys.ToList().IndexOf(hitFloor.GetComponentInParent<GroundItem>());
        var points = groundItems.Values.ToList();

        //前进一个单位的curTile索引，这样会返回currentTile前面的数据，其中包含了currentTile数据
        // Landing on the final tile keeps that tile, so the path is never empty.
        points.RemoveRange(0, Mathf.Min(curIndex + 1, points.Count - 1));
        var wps = new List<Vector3>();
        // 将坐标数据合并
        foreach (var item in points)
        {
            wps.AddRange(item);
        }

        // 计算总消耗时间
        var totalDistance = 0f;
        for (int i = 0, count = wps.Count - 1; i < count; i++)
        {
            totalDistance += Vector3.Distance(wps[i], wps[i + 1]);
        }

        var time = totalDistance / playerMover.averageMaxSpeed;
        // This turns the car smoothly toward the first waypoint. The first waypoint change kills
        // it and hands steering to LookAt.
        lookAtTweener = transform.DOLookAt(wps[0], 0.5f);
        tweener = transform.DOPath(wps.ToArray(), time, PathType.Linear, PathMode.Full3D, 2, Color.red);
        tweener.SetEase(Ease.Linear);
        tweener.onWaypointChange = (v) =>
        {
            if (lookAtTweener != null)
            {
                lookAtTweener.Pause();
                lookAtTweener.Kill();
                lookAtTweener = null;
            }

            if (v < wps.Count - 1)
            {
                transform.LookAt(wps[v + 1]);
            }
        };
        tweener.timeScale = playerMover.CurrentSpeed;
        mode = Mode.Run;
        playerMover.OnLand();
    }

    /// <summary>
    /// Tap 触发
    /// </summary>
    /// <param name="touchInfo"></param>
    void OnTap(TouchInfo touchInfo)
    {
        // 不做tap判断，防止无限dash飞行动作。
        switch (touchInfo)
        {
            case TouchInfo.Began:
                {
                    // Positions are divided by the screen size, so they fall roughly in 0–1.
                    touchPos = TapUtility.GetTouchPosition();
                    touchPos.x /= screenWidth;
                    touchPos.y /= screenHeight;
                    baseTouchPos = touchPos;

                    touchTime = 0;
                    normalizedDistanceToDrag = Vector2.zero;
                    normalizedDistanceToPrevTapPos = Vector2.zero;

                    Notify();
                }

                break;
            case TouchInfo.Moved:
            case TouchInfo.Stationary:
                {
                    // Unscaled time keeps the hold duration independent of Time.timeScale.
                    touchTime += Time.unscaledDeltaTime;
                    prevTouchPos = touchPos;
                    touchPos = TapUtility.GetTouchPosition();
                    touchPos.x /= screenWidth;
                    touchPos.y /= screenHeight;

                    // The distance is doubled and clamped per axis. For example, 0.3 becomes 0.6,
                    // and 0.7 becomes 1.4, which is clamped to 1.
                    normalizedDistanceToDrag = TapUtility.GetDistance(baseTouchPos, touchPos) * 2.0f;
                    normalizedDistanceToDrag.x = Mathf.Clamp(normalizedDistanceToDrag.x, -1, 1);
                    normalizedDistanceToDrag.y = Mathf.Clamp(normalizedDistanceToDrag.y, -1, 1);

                    normalizedDistanceToPrevTapPos = TapUtility.GetDistance(prevTouchPos, touchPos) * 2.0f;
                    normalizedDistanceToPrevTapPos.x = Mathf.Clamp(normalizedDistanceToPrevTapPos.x, -1, 1);
                    normalizedDistanceToPrevTapPos.y = Mathf.Clamp(normalizedDistanceToPrevTapPos.y, -1, 1);

                    Notify();
                }
                break;
            case TouchInfo.Ended:
                {
                    // The vectors are zeroed on release, but touchTime keeps the total hold time.
                    normalizedDistanceToDrag = Vector2.zero;
                    normalizedDistanceToPrevTapPos = Vector2.zero;
                    Notify();
                }
                break;
        }
    }

    void Notify()
    {
        UpdateOperationState(touchInfo, normalizedDistanceToDrag, normalizedDistanceToPrevTapPos, touchTime);
    }

    /// <summary>
    /// 空中状态
    /// </summary>
    public void DoFlying(bool isDown = false)
    {
        // Below 0.7 of full speed the jump is ignored, and the path tween keeps running.
        if (playerMover.CurrentSpeed < 0.7f)
        {
            return;
        }

        rigidbody.isKinematic = false;
        tweener.Pause();
        tweener.Kill();
        tweener = null;
        if (lookAtTweener != null)
        {
            lookAtTweener.Pause();
            lookAtTweener.Kill();
            lookAtTweener = null;
        }

        mode = Mode.Flying;
        // Freezing X position and all rotation keeps the flight in a vertical plane.
        rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
        if (isDown)
        {
            // With averageMaxSpeed 20 and CurrentSpeed 1, the impulse magnitude is 20 × 1 × 0.7 =
            // 14.
            rigidbody.AddForce(new Vector3(0, 0.3f, 1) * playerMover.averageMaxSpeed * playerMover.CurrentSpeed * 0.7f,
                ForceMode.Impulse);
        }
        else
        {
            rigidbody.AddForce(transform.forward * playerMover.averageMaxSpeed * playerMover.CurrentSpeed * 0.7f,
                ForceMode.Impulse);
        }

        // The floor probes in Update wait for this flag.
        Utils.DelayCallBack(() => { isFlying = true; }, 1f);
    }

    #endregion

    private void OnTriggerEnter(Collider other)
    {
        // Fail triggers are ignored while parking.
        if (other.gameObject.CompareTag("Fail") && mode != Mode.Parking)
        {
            eventManager.TriggerEvent(new OnDieEvent());
            mode = Mode.Die;
        }
    }

    private void RefreshCarModel()
    {
        Utils.ClearChildren(carParent);
        var carId = PlayerCharacter.Instance.CarModelID;
        var carItem = GameDataSet.Instance.GetCarShopItem(carId);
        // The skin index must be within this car's prefab list.
        var carTypeItem = carItem.prefabs[PlayerCharacter.Instance.CarModelSkinIndex];
        // The prefab is loaded from Resources by its configured name under Prefabs/Car.
        var carObject = Instantiate(Resources.Load<GameObject>(string.Format("Prefabs/Car/{0}", carTypeItem.prefab)))
            .transform;
        carObject.SetParent(carParent);
        // The local transform is reset so the model sits exactly at carParent.
        carObject.localPosition = Vector3.zero;
        carObject.localScale = Vector3.one;
        carObject.localEulerAngles = Vector3.zero;
        smoke.localPosition = carItem.smokePos;
        playerTrace.UpdateBrakeTrace(carItem.breakTrace);
    }
}
