using Gravity.Platform;
using UnityEngine;

/// <summary>
/// Starts the game's services when the scene starts: the store and ads provider, then the
/// connection to the game server. Placed in the scene with ServiceProviderManager and
/// ConnectionController, whose Awake has run by the time Start does.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Start()
    {
        ServiceProviderManager.Instance.Init();
        ConnectionController.Instance.Connect();
    }
}
