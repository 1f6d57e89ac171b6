/*
 * Starts a level as soon as the scene loads, and reloads the scene to retry. Awake fixes the frame
 * rate, matches the fog to the main camera's background and caches the player provider. Start then
 * builds the road through MyGroundManager before preparing the player. StartGame shows the
 * mission.
 */
using Gravity.DataBinding;
using Gravity.ShootArrow;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LantaNix
{
    public class MyGameManager : MonoBehaviour
    {
        MyPlayerProvider playerProvider;

        static MyGameManager instance;
        /// <summary>
        /// Finds the scene object on first use and caches it; if none exists, it logs and returns
        /// null.
        /// </summary>
        public static MyGameManager Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType(typeof(MyGameManager)) as MyGameManager;

                    if (!instance)
                    {
                        Debug.Log("Can not find MyGameManager instance");
                    }
                }
                return instance;
            }
        }


        void Awake()
        {
            Application.targetFrameRate = 60;
            RenderSettings.fogColor = Camera.main.backgroundColor;
            playerProvider = MyPlayerProvider.Instance;
        }

        void Start()
        {
            PrepareGame();
        }

        /// <summary>
        /// 准备游戏道路
        /// </summary>
        [EasyButtons.Button]
        public void PrepareGame()
        {
            MyGroundManager.Instance.CreateGround();
            // Runs after CreateGround has laid out the road and filled GroundPoints.
            playerProvider.Prepare();
        }
        [EasyButtons.Button]
        public void StartGame()
        {
            playerProvider.ShowMission();
        }

        /// <summary>
        /// 关卡完成
        /// </summary>
        public void ClearGame()
        {
        }

        public void GameOver()
        {

        }

        public void Retry()
        {
            LoadScene();
        }

        public void Continue()
        {

        }

        public void LevelClear()
        {

        }

        public void LoadScene()
        {
            // Reloading the active scene by name runs Awake and Start again, so a new road is
            // built.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
