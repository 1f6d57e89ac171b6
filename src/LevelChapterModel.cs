/*
 * Binds one level chapter by its level ID. Fixed level data is read from GameDataSet at
 * construction, and the chapter state from GameStateManager only when ModifyState is called. Until
 * then the state is null, and the state-based properties fall back to not new, lock icon shown and
 * zero stars, with only LevelIndex 1 counting as unlocked. ModifyState refreshes every binding
 * after fetching the state, and SelectCommand loads the level's scene.
 */
using Gravity.DataBinding;
using Gravity.ShootArrow;
using UnityEngine.SceneManagement;

public class LevelChapterModel : BindableObject
{
    #region
    private LevelData curLevelData;
    public LevelData CurLevelData
    {
        get
        {
            return curLevelData;
        }
    }

    private LevelChapterState nestState;
    public LevelChapterState NestState
    {
        get
        {
            return nestState;
        }
    }

    public ICommand SelectCommand { get; set; }

    private bool isSelect = false;
    public bool IsSelect
    {
        get
        {
            return isSelect;
        }

        set
        {
            SetProperty(ref isSelect, value, "IsSelect");
        }
    }

    public LevelGrade CurLevelGrade
    {
        get
        {
            return curLevelData.levelGrade;
        }
    }

    public bool IsUnlock
    {
        get
        {
            // The level with LevelIndex 1 counts as unlocked even without any stored state; every
            // other level needs a state that reports unlocked.
            if (curLevelData.LevelIndex == 1)
            {
                return true;
            }

            if (nestState == null)
            {
                return false;
            }

            return nestState.IsUnlock;
        }
    }

    public bool IsNew
    {
        get
        {
            if (nestState == null)
            {
                return false;
            }

            return nestState.IsNew;
        }
    }

    public bool ShowLockIcon
    {
        get
        {
            // The lock icon shows when there is no state, when the chapter is marked new, or when
            // it is still locked; it does not use the LevelIndex 1 rule of IsUnlock.
            if (nestState == null)
            {
                return true;
            }

            if(nestState.IsNew)
            {
                return true;
            }

            return !nestState.IsUnlock;
        }
    }

    private int levelID;
    public int LevelID
    {
        get
        {
            return levelID;
        }
    }

    public int LevelIndex
    {
        get
        {
            return curLevelData.LevelIndex;
        }
    }

    public int BestStarNumber
    {
        get
        {
            if (nestState == null)
            {
                return 0;
            }

            return nestState.LevelChapterStarNumber;
        }
    }
    #endregion

    GameDataSet gds;

    private int levelCount;
    public LevelChapterModel(int _levelID)
    {
        this.gds = GameDataSet.Instance;
        this.levelCount = this.gds.levelDataDictionary.Values.Count;
        levelID = _levelID;
        this.SelectCommand = new RelayCommand(this.OnSelectedHandle);
        curLevelData = GameDataSet.Instance.GetLevelData(levelID);
    }

    public void ModifyState()
    {
        nestState = GameStateManager.Instance.GetLevelChapterState(levelID);
        CallNotifyAllPropertiesChange();
    }

    private void OnSelectedHandle()
    {
        // Loads the scene named by the level data asynchronously; the returned operation is not
        // kept.
        SceneManager.LoadSceneAsync(curLevelData.SceneName);
    }

    public void CallNotifyAllPropertiesChange()
    {
        NotifyAllPropertiesChanged();
    }
}
