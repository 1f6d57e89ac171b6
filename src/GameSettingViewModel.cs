/*
 * Keeps three on/off settings (sound, effect, vibration) in PlayerPrefs as ints and exposes them
 * and toggle commands to data binding. Start creates the commands, registers the binding source,
 * and then loads the stored values through the property setters. The setters save each value and
 * mark SettingConfig. Sound and effect changes are also passed to GameAudioManager when it exists.
 */
using Gravity;
using Gravity.DataBinding;
using UnityEngine;

public class GameSettingViewModel : BindableMonoBehaviour
{
    private const string BindingName = "GameSettingViewModel";

    public const string SettingConfigString = "SettingConfig";
    public const string SoundSwitchString = "SoundSwitch";
    public const string EffectSwitchString = "EffectSwitch";
    public const string VibrationSwitchString = "VibrationSwitch";

    private bool settingConfig;
    public bool SettingConfig
    {
        get { return settingConfig; }
        set
        {
            // Stores true whatever value is assigned. Each switch setter assigns it after saving,
            // so once any switch has been saved, LoadData reads stored values instead of the
            // defaults.
            settingConfig = true;
            PlayerPrefsSetBool(SettingConfigString, true);
        }
    }


    private bool soundSwitch;
    public bool SoundSwitch
    {
        get { return soundSwitch; }
        set
        {
            // Saves only when SetProperty reports a change, but always drives GameAudioManager. The
            // effect and vibration setters save on every assignment.
            if (SetProperty(ref soundSwitch, value, SoundSwitchString))
            {
                PlayerPrefsSetBool(SoundSwitchString, value);
                PlayerPrefs.Save();
                SettingConfig = true;
            }
            if (GameAudioManager.Instance)
            {
                GameAudioManager.Instance.SetSoundSwitch(value);
            }
        }
    }

    private bool effectSwitch;
    public bool EffectSwitch
    {
        get { return effectSwitch; }
        set
        {
            SetProperty(ref effectSwitch, value, EffectSwitchString);
            // Drives the effect switch of GameAudioManager, as SoundSwitch drives its sound switch.
            // If no instance exists yet, only the stored value changes.
            if (GameAudioManager.Instance)
            {
                GameAudioManager.Instance.SetEffectSwitch(value);
            }
            PlayerPrefsSetBool(EffectSwitchString, value);
            PlayerPrefs.Save();
            SettingConfig = true;
        }
    }

    private bool vibrationSwitch;
    public bool VibrationSwitch
    {
        get { return vibrationSwitch; }
        set
        {
            SetProperty(ref vibrationSwitch, value, VibrationSwitchString);
            PlayerPrefsSetBool(VibrationSwitchString, value);
            PlayerPrefs.Save();
            SettingConfig = true;
        }
    }

    public ICommand CloseCommand { get; private set; }
    public ICommand RestoreCommand { get; private set; }
    public ICommand RemoveAdsCommand { get; private set; }
    public ICommand SwitchSoundCommand { get; private set; }
    public ICommand SwitchEffectCommand { get; private set; }
    public ICommand SwitchVibrationCommand { get; private set; }

    /// <summary>
    /// The source is registered before LoadData, so the loaded values are assigned through the
    /// bound setters.
    /// </summary>
    protected void Start()
    {
        CloseCommand = new RelayCommand(BackMessagebox);
        RestoreCommand = new RelayCommand(Restore);
        RemoveAdsCommand = new RelayCommand(RemoveAds);

        SwitchSoundCommand = new RelayCommand(SwitchSound);
        SwitchEffectCommand = new RelayCommand(SwitchEffect);
        SwitchVibrationCommand = new RelayCommand(SwitchVibration);

        BindUtility.AddSource(this, BindingName);
        LoadData();
    }

    protected void OnDestroy()
    {
        BindUtility.RemoveSource(this);
    }

    private void SwitchSound()
    {
        SoundSwitch = !SoundSwitch;
    }

    private void SwitchEffect()
    {
        EffectSwitch = !EffectSwitch;
    }

    private void SwitchVibration()
    {
        VibrationSwitch = !VibrationSwitch;
    }

    private void RemoveAds()
    {

    }

    private void Restore()
    {
    }

    private void BackMessagebox()
    {
        MessageBoxManager.Instance.Close("SettingMessagebox", true);
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a first run reads false and takes the
    /// default branch. Setting all three switches to true there writes them and sets SettingConfig.
    /// With stored values, a false sound switch equals the field default, so it is not saved again,
    /// but GameAudioManager still receives it.
    /// </summary>
    private void LoadData()
    {
        settingConfig = PlayerPrefsGetBool(SettingConfigString);
        if (settingConfig)
        {
            SoundSwitch = PlayerPrefsGetBool(SoundSwitchString);
            EffectSwitch = PlayerPrefsGetBool(EffectSwitchString);
            VibrationSwitch = PlayerPrefsGetBool(VibrationSwitchString);
        }
        else
        {
            SoundSwitch = true;
            EffectSwitch = true;
            VibrationSwitch = true;
        }
    }

    /// <summary>
    /// Stores 1 for true and 0 for false, and saves at once.
    /// </summary>
    public static void PlayerPrefsSetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Any nonzero stored int reads as true, and a missing key reads as false.
    /// </summary>
    public static bool PlayerPrefsGetBool(string name)
    {
        return PlayerPrefs.GetInt(name) != 0;
    }
}
