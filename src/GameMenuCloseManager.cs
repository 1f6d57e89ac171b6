/*
 * Each frame, releasing the Escape key calls OnExecutePhysicExit on the ScreenManagerEx instance
 * cached in Awake.
 */
using UnityEngine;

public class GameMenuCloseManager : MonoBehaviour
{
    ScreenManagerEx screenManagerEx;
    public void Awake()
    {
        screenManagerEx = ScreenManagerEx.Instance;
    }


    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            screenManagerEx.OnExecutePhysicExit();
        }
    }
}
