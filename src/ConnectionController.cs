/*
 * Watches the status of a Lidgren client owned by NetworkCore and turns its changes into
 * connection events, timeouts and automatic reconnect attempts. Nothing runs until NetworkCore
 * raises Initialized. From then on, Update polls the client each frame and calls OnConnected or
 * OnDisconnected only when the status changes. Connect and DoReconnection each arm one TimeService
 * timeout, which OnConnected cancels. An unexpected drop resets the retry counter and starts
 * reconnecting, and each failed attempt raises the counter until connectRetry is reached and
 * ReconnectionFailed fires; Disconnect clears reconnect permission so its own drop is not retried.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Gravity;
using Gravity.ShootArrow;
using Lidgren.Network;

public class ConnectionController : MonoBehaviour
{
    public enum NetworkState
    {
        Disconnected,
        Connected,
        Connecting,
        Reconnecting
    }

    static readonly Gravity.ILogger logger = new UnityLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Seconds allowed for a connect or reconnect attempt before its timeout handler runs; it is
    /// read each time a timeout is armed.
    /// </summary>
    public float connectTimeout = 5f;
    /// <summary>
    /// With 3, attempts run at counter 0, 1 and 2, and the third timeout or drop raises
    /// ReconnectionFailed.
    /// </summary>
    public int connectRetry = 3;

    // Events
    public event Action Connected;
    public event Action Disconnected;
    public event Action Reconnected;
    public event Action ConnectionTimeout;
    public event Action ReconnectionFailed;

    public NetworkState CurrentState
    {
        get
        {
            return currentState;
        }
    }

    public bool RetryConnection
    {
        get
        {
            // enableReconnect is set by Connect and cleared by Disconnect, so a deliberate
            // disconnect ends retries even with attempts left.
            return enableReconnect && counter < connectRetry;
        }
    }

    public SessionController SessionController
    {
        get
        {
            return sessionController;
        }
    }

    public bool DisableNetwork
    {
        get
        {
            return disableNetwork;
        }
        set
        {
            disableNetwork = value;
        }
    }

    static ConnectionController instance;

    public static ConnectionController Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(ConnectionController)) as ConnectionController;
                // This can still be null when no ConnectionController exists in the scene; in that
                // case callers get null after the log message.
                if (!instance)
                {
                    Debug.Log("Can not find ConnectionController instance");
                }
            }
            return instance;
        }
    }

    SessionController sessionController;
    IEnumerator timeoutTask;
    IEnumerator waitNetworkTask;

    // Internal
    NetConnectionStatus lastStatus;
    NetClient netClient;

    int counter = 0;
    bool enableReconnect;
    /// <summary>
    /// Set on the first successful connection and never cleared here; until it is set, pause and
    /// resume are ignored.
    /// </summary>
    bool connectedFlag;
    bool initialized;
    bool disableNetwork;

    NetworkState currentState = NetworkState.Disconnected;

    void OnDisable()
    {
        instance = null;
    }

    private void Awake()
    {
        instance = this;
        sessionController = GetComponent<SessionController>();
        NetworkCore.Instance.Initialized += OnNetworkInitialized;
    }

    private void Update()
    {
        if (!initialized)
        {
            return;
        }
        var status = netClient.ConnectionStatus;
        // Only transitions count: a status that stays Connected across frames fires nothing, and
        // intermediate statuses are recorded without calling a handler.
        if (status != lastStatus)
        {
            if (status == NetConnectionStatus.Connected)
            {
                OnConnected();
            }
            else if (status == NetConnectionStatus.Disconnected)
            {
                OnDisconnected();

            }
        }
        lastStatus = netClient.ConnectionStatus;

        // Disconnect is called again on each frame until the client reports Disconnected. Because
        // it clears enableReconnect, that drop starts no retry.
        if (Application.internetReachability == NetworkReachability.NotReachable &&
            lastStatus != NetConnectionStatus.Disconnected)
        {
            Disconnect();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if(!connectedFlag)
        {
            return;
        }

        logger.Debug("OnApplicationPause: {0}", pause);

        if (pause)
        {
            Disconnect();
            if (Disconnected != null)
            {
                Disconnected();
            }
        }
        else
        {
            // Connect sets Connecting; overwriting it with Reconnecting makes OnConnected raise
            // Reconnected instead of Connected.
            Connect();
            currentState = NetworkState.Reconnecting;
        }
    }

    #region START

    public bool Connect()
    {
        logger.Info("Connect to server");

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            logger.Debug("Internet is not reachable");
            return false;
        }
        // Resetting lastStatus makes the next Connected status count as a change in Update, even
        // if Connected was the last status seen.
        lastStatus = NetConnectionStatus.Disconnected;
        currentState = NetworkState.Connecting;
        enableReconnect = true;

        NetworkCore.Instance.Start();
        NetworkCore.Instance.Connect();

        StartTimeout(() =>
        {
            OnConnectionTimeout();
        });

        return true;
    }

    public void Disconnect()
    {
        logger.Info("Disconnect from server");

        // The state changes before the network calls, so the drop that OnDisconnected sees later
        // is not treated as a failed reconnect attempt.
        currentState = NetworkState.Disconnected;
        enableReconnect = false;

        NetworkCore.Instance.Disconnect();
        NetworkCore.Instance.Shutdown();
    }

    public void Reconnect()
    {
        if (disableNetwork)
        {
            return;
        }

        if(currentState != NetworkState.Disconnected)
        {
            Disconnect();
            if (Disconnected != null)
            {
                Disconnected();
            }
            NetUtility.Sleep(50);
        }

        if (!Connect())
        {
            if (ReconnectionFailed != null)
            {
                ReconnectionFailed();
            }
            return;
        }

        // With the state set to Reconnecting, a later success raises Reconnected and a later drop
        // counts as a failed attempt.
        currentState = NetworkState.Reconnecting;
    }

    void DoReconnection()
    {
        logger.Info("DoReconnection: counter={0}", counter);
        // Unlike Connect, this neither shuts down nor restarts the core, and it leaves
        // enableReconnect as it is.
        NetworkCore.Instance.Disconnect();
        NetworkCore.Instance.Connect();

        currentState = NetworkState.Reconnecting;
        StartTimeout(() =>
        {
            OnReconnectionTimeout();
        });
    }

    void OnConnected()
    {
        logger.Info("OnConnected");

        StopTimeout();

        connectedFlag = true;

        // Any other prior state, such as Disconnected after a connect timeout, raises no event.
        if (currentState == NetworkState.Connecting)
        {
            if (Connected != null)
            {
                Connected();
            }
        }
        else if (currentState == NetworkState.Reconnecting)
        {
            if (Reconnected != null)
            {
                Reconnected();
            }
        }

        currentState = NetworkState.Connected;
    }

    void OnDisconnected()
    {
        logger.Info("OnDisconnected");
        // A drop during a reconnect attempt ends that attempt, as its timeout would.
        bool attemptFailed = currentState == NetworkState.Reconnecting;
        currentState = NetworkState.Disconnected;

        if (Disconnected != null)
        {
            Disconnected();
        }

        if (attemptFailed)
        {
            // The pending timeout is stopped first so that the same attempt is not counted a
            // second time when the timeout fires.
            StopTimeout();
            OnReconnectionTimeout();
        }
        else if (RetryConnection)
        {
            counter = 0;
            DoReconnection();
        }

    }

    void OnConnectionTimeout()
    {
        logger.Info("OnConnectionTimeout");

        // No retry follows a first-connect timeout; only ConnectionTimeout is raised.
        currentState = NetworkState.Disconnected;
        if (ConnectionTimeout != null)
        {
            ConnectionTimeout();
        }
        timeoutTask = null;
    }

    void OnReconnectionTimeout()
    {
        logger.Info("OnReconnectionTimeout");
        currentState = NetworkState.Disconnected;
        // Cleared before DoReconnection arms the next timeout, so StartTimeout does not treat the
        // task that already fired as still running.
        timeoutTask = null;
        ++counter;
        if (RetryConnection)
        {
            DoReconnection();
        }
        else
        {
            logger.Info("Retry connection ended.");
            if (ReconnectionFailed != null)
            {
                ReconnectionFailed();
            }
        }
    }
    #endregion

    void OnNetworkInitialized()
    {
        netClient = NetworkCore.Instance.Client;
        lastStatus = NetConnectionStatus.Disconnected;
        initialized = true;
    }

    #region [USE COROUTINE]

    /// <summary>
    /// An already running timeout is logged, stopped and replaced by the new one.
    /// </summary>
    void StartTimeout(Action action)
    {
        if (timeoutTask != null) {
            logger.Error("Task is already started");
            StopTimeout();
        }

        timeoutTask = TimeService.Instance.CreateScheduledAction(action, TimeSpan.FromSeconds(connectTimeout));
        TimeService.Instance.StartTask(timeoutTask);
    }

    void StopTimeout()
    {
        if (timeoutTask != null)
        {
            TimeService.Instance.StopTask(timeoutTask);
            timeoutTask = null;
        }
    }

    /// <summary>
    /// Coroutine that waits frame by frame for the client to leave NotRunning, then connects and
    /// arms the connection timeout; netClient must already be set by OnNetworkInitialized.
    /// </summary>
    IEnumerator WaitNetworkInitialized()
    {
        logger.Info("WaitNetworkInitialized Started");
        while (netClient.Status == NetPeerStatus.NotRunning)
        {
            logger.Info("WaitNetworkInitialized Waiting...");
            yield return null;
        }
        NetworkCore.Instance.Connect();

        StartTimeout(() =>  
        {
            OnConnectionTimeout();
        });

        waitNetworkTask = null;
        logger.Info("WaitNetworkInitialized Ended");
    }
    #endregion
}
