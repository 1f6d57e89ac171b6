/*
 * Plays and mixes a game's music and sound effects through AudioSources on the manager's direct
 * children. Each child is registered by its GameObject name in Awake, and every later play, mute,
 * pool or fade call finds its sound by that name. Music is tracked as loopBgm, plus a pendingBgm
 * that is set only while an incoming track fades in. The music setters act on those two sources,
 * and the effect setters skip any sound whose name matches either of them. The two on/off switches
 * are data-bound properties that also persist to PlayerPrefs and are reloaded in OnEnable, while
 * fade coroutines step once per frame on real time and a static helper emits C# constants for the
 * audio file names.
 */
using EasyButtons;
using Gravity.DataBinding;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Registers itself with BindingManager under the name "GameAudioManager", so bound UI can read
/// SoundSwitch and EffectSwitch and invoke the three commands.
/// </summary>
public class GameAudioManager : BindableMonoBehaviour
{
    /// <summary>
    /// The three folder paths are relative, so Directory.GetFiles resolves them against the
    /// process's current directory when OutputAudioEnum scans them.
    /// </summary>
    private const string commonPath = "Assets/Audio/Common";
    private const string inGamePath = "Assets/Audio/InGameAudio";
    private const string mainMenuPath = "Assets/Audio/MainMenuAudio";

    /// <summary>
    /// Each of these two strings is both the PlayerPrefs key and the property name passed to
    /// SetProperty for change notification.
    /// </summary>
    public const string SoundSwitchString = "SoundSwitch";
    public const string EffectSwitchString = "EffectSwitch";
    /// <summary>
    /// Static so that the values written by StoreBgmState outlive this instance.
    /// </summary>
    public static float bgmPlayTime;
    public static string previousBgm;

    /// <summary>
    /// Cloned by PlayMultipleAudio when every pooled source for a name is busy; its root must carry
    /// an AudioSource.
    /// </summary>
    public GameObject baseAudioPrefab;

    /// <summary>
    /// Cap on the pooled sources per name, counting the original child, so a value of 10 allows at
    /// most nine clones.
    /// </summary>
    public int maxAudioCount = 10;

    /// <summary>
    /// The music source currently treated as playing; FadeBgm swaps it when a crossfade ends, and
    /// the bgm play methods set it when isBgm is true.
    /// </summary>
    private AudioSource loopBgm;
    public float maxSfxVolume;
    public bool enableMultipleAudio;

    public AudioUsage currentUsage;

    /// <summary>
    /// Candidate tracks for PlayBgm; OnEnable also copies this reference into rangeBgms.
    /// </summary>
    public List<AudioSource> bgms;

    /// <summary>
    /// Music volume applied to music sources and used as the target of music fade-ins; 0.5 until
    /// SetSoundVolume changes it.
    /// </summary>
    private float soundVolume = 0.5f;

    /// <summary>
    /// Effect volume set on effect sources before they play and used as the fade-in target when
    /// isSound is false.
    /// </summary>
    private float effectVolume = 1f;

    [Serializable]
    public class MultipleAudioUnit
    {
        public string audioName;
        public AudioSource audio;
        /// <summary>
        /// Set on each play by PlayMultipleAudio and compared by reference in StopMultipleAudio.
        /// </summary>
        internal object owner;
    }

    public List<AudioSource> shopSounds;

    /// <summary>
    /// The list GetRangeAudio picks from; PlayBgm and PlayShopBgm point it at bgms or shopSounds
    /// before picking.
    /// </summary>
    private List<AudioSource> rangeBgms;

    private bool isSoundMute;

    private bool isEffectMute;

    /// <summary>
    /// Keyed by child GameObject name. Entry [0] is the child found in Awake, and later entries are
    /// clones added by PlayMultipleAudio, which share the same name.
    /// </summary>
    private Dictionary<string, List<MultipleAudioUnit>> multipleAudioDictionary;

    /// <summary>
    /// Non-null only while FadeBgm is fading a track in; while set, FadeBgm ignores new requests
    /// and both switch setters also reach this source.
    /// </summary>
    private AudioSource pendingBgm;

    public bool SoundSwitch
    {
        get
        {
            return soundSwitch;
        }

        set
        {
            // SetProperty notifies bindings, SetSoundSwitch applies the mute, and the value is
            // then saved to PlayerPrefs, so every assignment, including the one in InitSetting,
            // writes the pref back.
            SetProperty(ref soundSwitch, value, SoundSwitchString);
            SetSoundSwitch(value);
            PlayerPrefsSetBool(SoundSwitchString, value);
        }
    }

    public bool EffectSwitch
    {
        get
        {
            return effectSwitch;
        }
        set
        {
            SetProperty(ref effectSwitch, value, EffectSwitchString);
            SetEffectSwitch(value);
            PlayerPrefsSetBool(EffectSwitchString, value);
        }
    }

    public ICommand SoundSwitchCommand
    {
        get; private set;
    }

    public ICommand EffectSwitchCommand
    {
        get; private set;
    }

    public ICommand BackCommand
    {
        get; private set;
    }

    /// <summary>
    /// Falls back to a scene search when the cached reference is null or destroyed, which is the
    /// case after OnDisable clears it.
    /// </summary>
    public static GameAudioManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(GameAudioManager)) as GameAudioManager;
            }
            return instance;
        }
    }

    private bool soundSwitch;
    private bool effectSwitch;
    private static GameAudioManager instance;

    public static float bgmFadeInTime = 2f;

    /// <summary>
    /// Builds the name lookup from direct children only. A later child with a name already
    /// registered is skipped, so only the first child with a given name is reachable.
    /// </summary>
    private void Awake()
    {
        multipleAudioDictionary = new Dictionary<string, List<MultipleAudioUnit>>();
        foreach (Transform audioTransform in transform)
        {
            var unit = new MultipleAudioUnit()
            {
                audioName = audioTransform.name,
                audio = audioTransform.GetComponent<AudioSource>()
            };
            // Playback starts only through this class's play methods.
            unit.audio.playOnAwake = false;
            if (!multipleAudioDictionary.ContainsKey(unit.audioName))
            {
                multipleAudioDictionary.Add(unit.audioName, new List<MultipleAudioUnit>() { unit });
            }
        }

        // Unpauses the global listener in case it was left paused.
        AudioListener.pause = false;

        instance = this;
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        // Resets the random pick list to the normal music before the saved switches are applied.
        rangeBgms = bgms;
        // Runs before Start, so the switches and mutes are in place before the binding source is
        // registered.
        InitSetting();
    }

    private void Start()
    {
        // Created here, after OnEnable, so the commands exist before the binding registration on
        // the next line.
        SoundSwitchCommand = new RelayCommand(SwitchSoundAction, null);
        EffectSwitchCommand = new RelayCommand(SwitchEffectAction, null);
        BackCommand = new RelayCommand(BackCommandAction, null);
        BindingManager.Instance.AddSource(this, "GameAudioManager");
    }

    private void OnDisable()
    {
        instance = null;
        // An inactive object stops a music fade before its end callback, so it is not pending.
        pendingBgm = null;
    }

    private void OnDestroy()
    {
        BindingManager.Instance.RemoveSource(this);
    }


    /// <summary>
    /// Returns a random entry from rangeBgms, or null when the list is empty. When loopBgm is set,
    /// it rerolls until the pick differs from loopBgm; with [A, B, C] and loopBgm B,
    /// Random.Range(0, 3) returning 1 is drawn again.
    /// </summary>
    private AudioSource GetRangeAudio()
    {
        if (rangeBgms == null || rangeBgms.Count < 1)
        {
            return null;
        }
        int end = rangeBgms.Count;
        AudioSource audio = rangeBgms[UnityEngine.Random.Range(0, end)];
        if (loopBgm == null)
        {
            return audio;
        }
        while (audio == loopBgm)
        {
            audio = rangeBgms[UnityEngine.Random.Range(0, end)];
        }
        return audio;
    }


    public void PlayBgm()
    {
        // Nothing changes when the current music already comes from this list, so repeated calls
        // keep the same track.
        if (bgms.Contains(loopBgm))
        {
            return;
        }
        rangeBgms = bgms;
        AudioSource destAudio = GetRangeAudio();
        // Picked tracks play once rather than loop.
        destAudio.loop = false;
        destAudio.mute = isSoundMute;
        destAudio.volume = soundVolume;
        // With no music playing, the pick starts at once; otherwise it crossfades over 3 seconds.
        // FadeAudio finds both sources by name, so they must be registered children.
        if (loopBgm == null || !loopBgm.isPlaying)
        {
            destAudio.Play();
        }
        else
        {
            FadeAudio(3f, loopBgm.name, destAudio.name);
            // In this branch loopBgm is set right away, not when the crossfade ends as in FadeBgm.
            loopBgm = destAudio;
        }
    }

    /// <summary>
    /// Same as PlayBgm but picks from shopSounds and leaves rangeBgms pointing at them.
    /// </summary>
    public void PlayShopBgm()
    {
        if (shopSounds.Contains(loopBgm))
        {
            return;
        }
        rangeBgms = shopSounds;
        AudioSource destAudio = GetRangeAudio();
        destAudio.loop = false;
        destAudio.mute = isSoundMute;
        destAudio.volume = soundVolume;
        if (loopBgm == null || !loopBgm.isPlaying)
        {
            destAudio.Play();
        }
        else
        {
            FadeAudio(3f, loopBgm.name, destAudio.name);
            loopBgm = destAudio;
        }
    }

    private void BackCommandAction()
    {
        MessageBoxManager.Instance.CloseCurrentMessagebox(true);
    }

    private void SwitchSoundAction()
    {
        SoundSwitch = !SoundSwitch;
    }

    private void SwitchEffectAction()
    {
        EffectSwitch = !EffectSwitch;
    }

    /// <summary>
    /// Unpauses loopBgm only when UpdateSoundSetting reports the music is not muted.
    /// </summary>
    private void ResumeAudioPlay()
    {
        if (loopBgm != null && !UpdateSoundSetting())
        {
            loopBgm.UnPause();
        }
    }

    private void InitSetting()
    {
        // PlayerPrefsGetBool returns true for a missing key, so on first run both switches start
        // on.
        SoundSwitch = PlayerPrefsGetBool(SoundSwitchString);
        EffectSwitch = PlayerPrefsGetBool(EffectSwitchString);
    }

    /// <summary>
    /// Re-reads the sound switch from PlayerPrefs into loopBgm.mute and returns that mute; it
    /// returns false when there is no loopBgm.
    /// </summary>
    private bool UpdateSoundSetting()
    {
        if (loopBgm != null)
        {
            loopBgm.mute = !PlayerPrefsGetBool(SoundSwitchString);
        }
        if (!loopBgm)
        {
            return false;
        }
        return loopBgm.mute;
    }

    private void PlayerPrefsSetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
        // Saved at once, so the choice persists even if the app ends without a normal quit.
        PlayerPrefs.Save();
    }

    private bool PlayerPrefsGetBool(string name)
    {
        // A missing key counts as on; any stored value other than 0 also counts as on.
        return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) != 0 : true;
    }

    /// <summary>
    /// Crossfades a1 out and a2 in over duration seconds of real time, so the fade still advances
    /// when Time.timeScale is 0. Example: a1 at 0.5, a2 at 0.2, halfway through: a1 = 0.5 - 0.25 =
    /// 0.25 and a2 = 0.2 + 0.5 * 0.3 = 0.35.
    /// </summary>
    IEnumerator XFade(float duration, AudioSource a1, AudioSource a2, Action runOnEndFunction)
    {
        float originalVolume = a1.volume;

        float startTime = Time.realtimeSinceStartup;
        float endTime = startTime + duration;

        // Starting a2 here, before the first yield, means it begins playing within the
        // StartCoroutine call.
        if (!a2.isPlaying)
        {
            a2.Play();
        }

        float a1StartVolume = a1.volume;
        float a2StartVolume = a2.volume;
        float currentVol1 = 0;
        float currentVol2 = 0;
        float mute = 1f;
        // With a duration of 0 the loop body never runs, so there is no division by zero, and a1
        // is stopped during the StartCoroutine call itself.
        while (Time.realtimeSinceStartup < endTime)
        {
            // The mute factor is always 1 here and leaves the volumes unchanged.
            mute = 1f;

            // Remaining time can exceed the whole duration only if the clock moved backwards, so
            // the window restarts from now.
            if ((endTime - Time.realtimeSinceStartup) > duration)
            {
                startTime = Time.realtimeSinceStartup;
                endTime = startTime + duration;
            }

            float percentage = (Time.realtimeSinceStartup - startTime) / duration;

            currentVol1 = percentage * a1StartVolume;
            currentVol2 = percentage * (originalVolume - a2StartVolume);

            a1.volume = Mathf.Clamp(0f, (a1StartVolume - currentVol1) * mute, originalVolume);
            a2.volume = Mathf.Clamp(0, (currentVol2 + a2StartVolume) * mute, originalVolume);

            yield return null;
        }

        // a1 ends silent, stopped and rewound to its first sample, so a later Play starts from the
        // beginning, and the callback runs after this.
        a1.volume = 0;
        a1.Stop();
        a1.timeSamples = 0;

        runOnEndFunction?.Invoke();
    }

    /// <summary>
    /// Fades a1 linearly from its current volume to 0 over real time, then stops and rewinds it and
    /// runs the callback; at 40% of the duration a volume of 0.5 becomes 0.3.
    /// </summary>
    IEnumerator XOut(float duration, AudioSource a1, Action runOnEndFunction)
    {
        float startTime = Time.realtimeSinceStartup;
        float endTime = startTime + duration;

        float maxVolume = a1.volume;
        float currentVol = 0;
        float mute = 1f;
        while (Time.realtimeSinceStartup < endTime)
        {
            mute = 1f;

            if ((endTime - Time.realtimeSinceStartup) > duration)
            {
                startTime = Time.realtimeSinceStartup;
                endTime = startTime + duration;
            }

            float percentage = (Time.realtimeSinceStartup - startTime) / duration;

            currentVol = percentage * maxVolume;

            a1.volume = Mathf.Clamp01((maxVolume - currentVol) * mute);

            yield return null;
        }

        a1.volume = 0;
        a1.Stop();
        a1.timeSamples = 0;

        runOnEndFunction?.Invoke();
    }

    /// <summary>
    /// Restarts a1 at volume 0 and raises it to the music or effect volume read when the coroutine
    /// starts, then sets that exact target before the callback. Later SetSoundVolume or
    /// SetEffectVolume calls do not change the target of a running fade.
    /// </summary>
    IEnumerator XIn(float duration, AudioSource a1, bool isSound, Action runOnEndFunction)
    {
        float startTime = Time.realtimeSinceStartup;
        float endTime = startTime + duration;

        float a1StartVolume = 0f;
        float mute = 1f;

        float startMaxMusicVolume = isSound ? soundVolume : effectVolume;

        a1.volume = a1StartVolume;
        if (!a1.isPlaying)
        {
            a1.Play();
        }

        float currentVol = 0;
        while (Time.realtimeSinceStartup < endTime)
        {
            mute = 1f;

            if ((endTime - Time.realtimeSinceStartup) > duration)
            {
                startTime = Time.realtimeSinceStartup;
                endTime = startTime + duration;
            }

            float percentage = (Time.realtimeSinceStartup - startTime) / duration;

            currentVol = percentage * (startMaxMusicVolume - a1StartVolume);

            a1.volume = Mathf.Clamp01((currentVol + a1StartVolume) * mute);

            yield return null;
        }

        a1.volume = startMaxMusicVolume;

        runOnEndFunction?.Invoke();
    }

    /// <summary>
    /// Fades a1 in to the music or effect volume, holds, fades it out and stops it. The ramps use
    /// real time, but the hold uses WaitForSeconds, which follows scaled time and stalls while
    /// Time.timeScale is 0.
    /// </summary>
    IEnumerator XInOut(float inDuration, float outDuration, float waitTime, bool isSound, AudioSource a1)
    {
        float startTime = Time.realtimeSinceStartup;
        float endTime = startTime + inDuration;

        float a1StartVolume = 0f;
        float startMaxMusicVolume = isSound ? soundVolume : effectVolume;

        float mute = 1f;

        a1.volume = a1StartVolume;
        if (!a1.isPlaying)
        {
            a1.Play();
        }

        float currentVol = 0;
        while (Time.realtimeSinceStartup < endTime)
        {
            mute = 1f;

            if ((endTime - Time.realtimeSinceStartup) > inDuration)
            {
                startTime = Time.realtimeSinceStartup;
                endTime = startTime + inDuration;
            }

            float percentage = (Time.realtimeSinceStartup - startTime) / inDuration;

            currentVol = percentage * (startMaxMusicVolume - a1StartVolume);

            a1.volume = Mathf.Clamp01((currentVol + a1StartVolume) * mute);

            yield return null;
        }

        a1.volume = startMaxMusicVolume;

        yield return new WaitForSeconds(waitTime);

        startTime = Time.realtimeSinceStartup;
        endTime = startTime + outDuration;

        float maxVolume = a1.volume;
        currentVol = 0;
        mute = 1f;
        while (Time.realtimeSinceStartup < endTime)
        {
            mute = 1f;

            if ((endTime - Time.realtimeSinceStartup) > outDuration)
            {
                startTime = Time.realtimeSinceStartup;
                endTime = startTime + outDuration;
            }

            float percentage = (Time.realtimeSinceStartup - startTime) / outDuration;

            currentVol = percentage * maxVolume;

            a1.volume = Mathf.Clamp01((maxVolume - currentVol) * mute);

            yield return null;
        }

        a1.volume = 0;
        a1.Stop();
        a1.timeSamples = 0;
    }

    /// <summary>
    /// Dips a1 from its current volume to minVolume, holds, then raises it back from minVolume to
    /// the music or effect volume. Example: starting at 1 with minVolume 0.2, the volume is 0.5
    /// halfway through the dip and is held at 0.2 from 80% on, because the clamp floors it at
    /// minVolume.
    /// </summary>
    IEnumerator XFadeOutIn(float inDuration, float outDuration, float waitTime, float minVolume, bool isSound, AudioSource a1)
    {
        float startTime = Time.realtimeSinceStartup;
        float endTime = startTime + outDuration;

        float maxVolume = a1.volume;
        float currentVol = 0;
        float mute = 1f;
        while (Time.realtimeSinceStartup < endTime)
        {
            mute = 1f;

            if ((endTime - Time.realtimeSinceStartup) > outDuration)
            {
                startTime = Time.realtimeSinceStartup;
                endTime = startTime + outDuration;
            }

            float percentage = (Time.realtimeSinceStartup - startTime) / outDuration;

            currentVol = percentage * maxVolume;

            a1.volume = Mathf.Clamp((maxVolume - currentVol) * mute, minVolume, 1f);

            yield return null;
        }

        a1.volume = minVolume;

        // Scaled-time wait, unlike the real-time ramps around it.
        yield return new WaitForSeconds(waitTime);

        startTime = Time.realtimeSinceStartup;
        endTime = startTime + inDuration;

        float a1StartVolume = minVolume;
        float startMaxMusicVolume = isSound ? soundVolume : effectVolume;

        mute = 1f;

        a1.volume = a1StartVolume;
        if (!a1.isPlaying)
        {
            a1.Play();
        }

        currentVol = 0;
        while (Time.realtimeSinceStartup < endTime)
        {
            mute = 1f;

            if ((endTime - Time.realtimeSinceStartup) > inDuration)
            {
                startTime = Time.realtimeSinceStartup;
                endTime = startTime + inDuration;
            }

            float percentage = (Time.realtimeSinceStartup - startTime) / inDuration;

            currentVol = percentage * (startMaxMusicVolume - a1StartVolume);

            // The source may be destroyed during the wait or the rise; Unity's null check on a
            // destroyed object skips the writes.
            if (a1 != null)
                a1.volume = Mathf.Clamp01((currentVol + a1StartVolume) * mute);

            yield return null;
        }

        if (a1 != null)
            a1.volume = startMaxMusicVolume;
    }

    /// <summary>
    /// Writes C# source for a class AudioName with one string constant per .mp3 or .wav file in the
    /// three folders. Each constant is tagged with its folder's AudioUsage, and each folder's list
    /// is sorted by full path.
    /// </summary>
    private static void OutputAudioEnum(StringBuilder sb)
    {
        Dictionary<AudioUsage, List<string>> audioDictionary = new Dictionary<AudioUsage, List<string>>();

        string[] types = new string[] { "*.mp3", "*.wav" };

        List<string> commonList = new List<string>();
        foreach (var type in types)
        {
            // GetFiles with only a pattern searches the top folder, not subfolders.
            var files = Directory.GetFiles(commonPath, type);
            commonList.AddRange(files);
        }
        commonList.Sort();
        audioDictionary.Add(AudioUsage.Common, commonList);

        List<string> inGameList = new List<string>();
        foreach (var type in types)
        {
            var files = Directory.GetFiles(inGamePath, type);
            inGameList.AddRange(files);
        }
        inGameList.Sort();
        audioDictionary.Add(AudioUsage.InGameAudio, inGameList);

        List<string> mainMenuList = new List<string>();
        foreach (var type in types)
        {
            var files = Directory.GetFiles(mainMenuPath, type);
            mainMenuList.AddRange(files);
        }
        mainMenuList.Sort();
        audioDictionary.Add(AudioUsage.MainMenuAudio, mainMenuList);

        sb.AppendLine("//Auto-generated code ");
        sb.AppendLine();
        sb.AppendLine("public class AudioName");
        sb.AppendLine("{");
        foreach (var def in audioDictionary)
        {
            var list = def.Value;
            for (int i = 0, iend = list.Count; i < iend; ++i)
            {
                // The field name is the file name without extension and with its first letter
                // upper-cased, while the value keeps the original case: "click.wav" in Common
                // gives [AudioName(AudioUsage.Common)] and the constant Click = "click".
                var filename = Path.GetFileNameWithoutExtension(list[i]);
                var firstChar = filename.Substring(0, 1).ToUpper();
                var fieldName = firstChar + filename.Substring(1);
                sb.AppendLine(string.Format("\t[AudioName(AudioUsage.{0})]", def.Key.ToString()));
                sb.AppendLine(string.Format("\tpublic const string {0} = \"{1}\";", fieldName, filename));
            }
        }
        sb.AppendLine("}");
    }

    public static string OutputAudioEnum()
    {
        StringBuilder sb = new StringBuilder();

        OutputAudioEnum(sb);

        return sb.ToString();
    }

    /// <summary>
    /// Records the current music's clip name and position in the static fields; loopBgm must be
    /// set, or the clip access fails.
    /// </summary>
    public void StoreBgmState()
    {
        previousBgm = loopBgm.clip.name;
        bgmPlayTime = loopBgm.time;
    }

    /// <summary>
    /// Brings in the music named dest, or does nothing for an empty name, for a name not
    /// registered, while another fade is pending, or when dest is already the current music.
    /// </summary>
    public void FadeBgm(float duration, string dest)
    {
        if (string.IsNullOrEmpty(dest))
            return;

        if (pendingBgm != null)
            return;

        if (loopBgm == null)
        {
            List<MultipleAudioUnit> sourceAudioUnit = null;
            multipleAudioDictionary.TryGetValue(dest, out sourceAudioUnit);
            if (sourceAudioUnit == null)
                return;

            // With no music yet, dest plays at once. XIn then resets its volume to 0 and ramps it
            // up, so the volume set on the next line is overwritten at once.
            loopBgm = sourceAudioUnit[0].audio;
            loopBgm.Play();
            loopBgm.volume = soundVolume;
            loopBgm.mute = !soundSwitch;
            
            // Marked pending until the fade-in ends, which also blocks other FadeBgm calls for
            // that time.
            pendingBgm = loopBgm;

            StartCoroutine((XIn(duration, loopBgm, true, () => { pendingBgm = null; })));
        }
        else
        {
            if (loopBgm.name == dest)
            {
                return;
            }

            List<MultipleAudioUnit> destAudioUnit = null;
            multipleAudioDictionary.TryGetValue(dest, out destAudioUnit);
            if (destAudioUnit == null)
                return;
            
            // Set before the fade so that switch and volume changes made during the fade reach the
            // incoming track.
            pendingBgm = destAudioUnit[0].audio;
            //加入音量和静音处理
            pendingBgm.volume = soundVolume;
            pendingBgm.mute = !soundSwitch;
            // loopBgm still names the outgoing track until the callback swaps it in and clears the
            // pending mark.
            StartCoroutine(XFade(duration, loopBgm, destAudioUnit[0].audio,
                () =>
                {
                    loopBgm = destAudioUnit[0].audio;
                    pendingBgm = null;
                }));
        }
    }

    public void FadeOutBgm()
    {
        // Fades out over bgmFadeInTime seconds, 2 by default; loopBgm still refers to the stopped
        // source afterwards.
        StartCoroutine(XOut(bgmFadeInTime, loopBgm, null));
    }

    /// <summary>
    /// Instant while music is muted. Both names must be child sources, or nothing happens.
    /// </summary>
    public void FadeAudio(float duration, string source, string dest)
    {
        if (isSoundMute)
        {
            duration = 0f;
        }

        List<MultipleAudioUnit> sourceAudioUnit = null;
        List<MultipleAudioUnit> destAudioUnit = null;
        multipleAudioDictionary.TryGetValue(source, out sourceAudioUnit);
        multipleAudioDictionary.TryGetValue(dest, out destAudioUnit);

        if (sourceAudioUnit == null || destAudioUnit == null)
            return;

        // Only the first source registered under each name takes part; pooled clones are
        // untouched.
        StartCoroutine(XFade(duration, sourceAudioUnit[0].audio, destAudioUnit[0].audio, null));
    }

    public void FadeOutInAudio(float inDuration, float outDuration, float waitTime, float minVolume, string audioName)
    {
        List<MultipleAudioUnit> audioUnit = null;
        multipleAudioDictionary.TryGetValue(audioName, out audioUnit);

        if (audioUnit == null)
            return;

        // Passes false for isSound, so the rise returns to effectVolume rather than soundVolume.
        StartCoroutine(XFadeOutIn(inDuration, outDuration, waitTime, minVolume, false, audioUnit[0].audio));
    }

    /// <summary>
    /// Mutes or unmutes every pooled source except those whose name matches the current or pending
    /// music. Clones share their template's name, so copies of a music track are skipped too. The
    /// flag is kept for sounds played later.
    /// </summary>
    public void SetEffectSwitch(bool effectSwitch)
    {
        foreach (var audioUnits in multipleAudioDictionary)
        {
            foreach (var unit in audioUnits.Value)
            {
                if (loopBgm != null && unit.audioName == loopBgm.name)
                {
                    continue;
                }
                if (pendingBgm != null && unit.audioName == pendingBgm.name)
                {
                    continue;
                }
                unit.audio.mute = !effectSwitch;
            }
        }
        isEffectMute = !effectSwitch;
    }

    /// <summary>
    /// Only the current and pending music are touched; the flag is read by later bgm plays and by
    /// FadeAudio.
    /// </summary>
    public void SetSoundSwitch(bool soundSwitch)
    {
        if (loopBgm != null)
        {
            loopBgm.mute = !soundSwitch;
        }

        if (pendingBgm != null)
        {
            pendingBgm.mute = !soundSwitch;
        }

        isSoundMute = !soundSwitch;
    }

    /// <summary>
    /// Goes through the setters, not the properties, so the bound switch values and the stored
    /// PlayerPrefs stay unchanged.
    /// </summary>
    public void MuteAllAudio()
    {
        SetSoundSwitch(false);
        SetEffectSwitch(false);
    }
    /// <summary>
    /// Mutes everything without changing isSoundMute or isEffectMute, so ADOpenAllAudio can restore
    /// each source to its switch state. [Button] shows the method as a button in the Unity
    /// inspector.
    /// </summary>
    [Button]
    public void ADMuteAllAudio()
    {
        if (loopBgm != null)
        {
            loopBgm.mute = true;
        }

        if (pendingBgm != null)
        {
            pendingBgm.mute = true;
        }

        foreach (var audioUnits in multipleAudioDictionary)
        {
            foreach (var unit in audioUnits.Value)
            {
                if (loopBgm != null && unit.audioName == loopBgm.name)
                {
                    continue;
                }
                if (pendingBgm != null && unit.audioName == pendingBgm.name)
                {
                    continue;
                }
                unit.audio.mute = true;
            }
        }
    }
    [Button]
    public void ADOpenAllAudio()
    {
        if (loopBgm != null)
        {
            loopBgm.mute = isSoundMute;
        }

        if (pendingBgm != null)
        {
            pendingBgm.mute = isSoundMute;
        }

        foreach (var audioUnits in multipleAudioDictionary)
        {
            foreach (var unit in audioUnits.Value)
            {
                if (loopBgm != null && unit.audioName == loopBgm.name)
                {
                    continue;
                }
                if (pendingBgm != null && unit.audioName == pendingBgm.name)
                {
                    continue;
                }
                unit.audio.mute = isEffectMute;
            }
        }
    }

    /// <summary>
    /// Applies to every pooled source except the current and pending music, and is kept for sounds
    /// played later.
    /// </summary>
    public void SetEffectVolume(float volumeValue)
    {
        foreach (var audioUnits in multipleAudioDictionary)
        {
            foreach (var unit in audioUnits.Value)
            {
                if (loopBgm != null && unit.audioName == loopBgm.name)
                {
                    continue;
                }
                if (pendingBgm != null && unit.audioName == pendingBgm.name)
                {
                    continue;
                }
                unit.audio.volume = volumeValue;
            }
        }
        effectVolume = volumeValue;
    }

    /// <summary>
    /// Only the current and pending music are changed now; other music sources get the value when
    /// next played through these methods.
    /// </summary>
    public void SetSoundVolume(float volumeValue)
    {
        if (loopBgm != null)
        {
            loopBgm.volume = volumeValue;
        }

        if (pendingBgm != null)
        {
            pendingBgm.volume = volumeValue;
        }
        soundVolume = volumeValue;
    }

    public void ResumeAllAudio()
    {
    }

    // For sfx that are played during OnApplicationPause. For example UI sfx that play on back button
    public void PlayAudioIgnorePause(string audioName, bool isBgm = false)
    {
        if (isBgm && isSoundMute)
        {
            return;
        }

        if (multipleAudioDictionary.ContainsKey(audioName))
        {
            MultipleAudioUnit unit = multipleAudioDictionary[audioName][0];
            if (unit.audio.isPlaying)
            {
                return;
            }
            // Mute is not set here, so the source keeps whatever mute it already had.
            unit.audio.volume = isBgm ? soundVolume : effectVolume;
            unit.audio.Play();
        }
    }

    /// <summary>
    /// The play argument is not read; after the empty-name check, the call forwards to the
    /// three-argument overload.
    /// </summary>
    public void PlayMultipleAudio(string audioName, object owner, bool play, bool isBgm = false)
    {
        if (string.IsNullOrEmpty(audioName))
        {
            return;
        }
        PlayMultipleAudio(audioName, owner, isBgm);
    }

    /// <summary>
    /// Calling Play on a source that is already playing restarts it from the start. With isBgm,
    /// this source becomes loopBgm.
    /// </summary>
    public void PlaySingleAudio(string audioName, bool isBgm = false)
    {
        if (string.IsNullOrEmpty(audioName))
        {
            return;
        }
        if (multipleAudioDictionary.ContainsKey(audioName))
        {
            MultipleAudioUnit unit = multipleAudioDictionary[audioName][0];

            unit.audio.mute = isBgm ? isSoundMute : isEffectMute;
            unit.audio.volume = isBgm ? soundVolume : effectVolume;
            unit.audio.Play();

            if (isBgm)
            {
                loopBgm = unit.audio;
            }
        }
    }


    /// <summary>
    /// Does nothing while the sound already plays; otherwise it plays it on repeat and, with isBgm,
    /// makes it loopBgm.
    /// </summary>
    public void PlaySingleLoopAudio(string audioName, bool isBgm = false)
    {
        if (string.IsNullOrEmpty(audioName))
        {
            return;
        }
        if (multipleAudioDictionary.ContainsKey(audioName))
        {
            MultipleAudioUnit unit = multipleAudioDictionary[audioName][0];
            if (unit.audio.isPlaying)
            {
                return;
            }
            unit.audio.mute = isBgm ? isSoundMute : isEffectMute;
            unit.audio.volume = isBgm ? soundVolume : effectVolume;
            unit.audio.loop = true;
            unit.audio.Play();

            if (isBgm)
            {
                loopBgm = unit.audio;
            }
        }
    }

    /// <summary>
    /// Without force, a sound that is still playing is left alone, so only force stops a running
    /// loop.
    /// </summary>
    public void StopSingleLoopAudio(string audioName, bool force = false)
    {
        if (string.IsNullOrEmpty(audioName))
        {
            return;
        }
        if (multipleAudioDictionary.ContainsKey(audioName))
        {
            MultipleAudioUnit unit = multipleAudioDictionary[audioName][0];
            if (unit.audio.isPlaying && !force)
            {
                return;
            }
            // Mute is reset from the music flag whatever kind of sound this is.
            unit.audio.mute = isSoundMute;
            unit.audio.loop = false;
            unit.audio.Stop();
        }
    }

    /// <summary>
    /// Stops and restarts the sound from the start at the effect volume; mute is left as is.
    /// </summary>
    public void InterruptPlaySingleAudio(string audioName)
    {
        if (string.IsNullOrEmpty(audioName))
        {
            return;
        }
        if (multipleAudioDictionary.ContainsKey(audioName))
        {
            MultipleAudioUnit unit = multipleAudioDictionary[audioName][0];
            if (unit.audio.isPlaying)
            {
                unit.audio.Stop();
            }

            unit.audio.volume = effectVolume;
            unit.audio.Play();
        }
    }

    public void PlayRandomPitchAudio(string audioName)
    {
        if (string.IsNullOrEmpty(audioName))
        {
            return;
        }
        if (multipleAudioDictionary.ContainsKey(audioName))
        {
            MultipleAudioUnit unit = multipleAudioDictionary[audioName][0];
            if (unit.audio.isPlaying)
            {
                return;
            }
            // The pitch stays on the source afterwards: PlayMultipleAudio resets it to 1, but the
            // other play methods do not.
            unit.audio.pitch = UnityEngine.Random.Range(0.5f, 1f);

            unit.audio.volume = effectVolume;
            unit.audio.Play();
        }
    }

    public void StopSingleAudio(string audioName)
    {
        if (string.IsNullOrEmpty(audioName))
        {
            return;
        }
        if (multipleAudioDictionary.ContainsKey(audioName))
        {
            MultipleAudioUnit unit = multipleAudioDictionary[audioName][0];
            // Stops only the first source for this name, not pooled clones.
            unit.audio.Stop();
        }
    }

    /// <summary>
    /// Plays audioName on an idle pooled source, or on a new clone when every source is busy and
    /// the pool is below maxAudioCount. Otherwise it drops the request; with maxAudioCount 10 and
    /// ten busy sources, nothing plays.
    /// </summary>
    public void PlayMultipleAudio(string audioName, object owner, bool isBgm = false)
    {
        if (string.IsNullOrEmpty(audioName))
        {
            return;
        }
        if (isBgm && isSoundMute)
        {
            return;
        }
        if (multipleAudioDictionary.ContainsKey(audioName))
        {
            var units = multipleAudioDictionary[audioName];
            MultipleAudioUnit unit = null;

            // The loop has no break, so the last idle source in the list is the one chosen.
            foreach (var u in units)
            {
                if (u.audio.isPlaying == false)
                {
                    unit = u;
                }
            }

            if (unit == null)
            {
                if (units.Count >= maxAudioCount)
                {
                    return;
                }
                var template = units[0];
                // The copy gets only the clip from the template and its mute from the switch. Its
                // loop and other settings come from baseAudioPrefab.
                GameObject baseAudioObj = Instantiate(baseAudioPrefab);
                // Parented under the template and named after it, so name checks treat the clone
                // like the original.
                baseAudioObj.transform.SetParent(template.audio.transform, false);
                baseAudioObj.name = audioName;
                MultipleAudioUnit newUnit = new MultipleAudioUnit()
                {
                    audioName = audioName,
                    audio = baseAudioObj.GetComponent<AudioSource>(),
                };
                newUnit.audio.clip = template.audio.clip;
                newUnit.audio.mute = isBgm ? isSoundMute : isEffectMute;
                unit = newUnit;
                multipleAudioDictionary[audioName].Add(newUnit);
            }
            // Reused units take the new owner, replacing any earlier one.
            unit.owner = owner;
            unit.audio.pitch = 1f;
            unit.audio.volume = isBgm ? soundVolume : effectVolume;
            unit.audio.Play();
        }
    }

    /// <summary>
    /// Stops every pooled source whose owner is this exact object reference. Units never played
    /// here keep a null owner, so passing null stops those.
    /// </summary>
    public void StopMultipleAudio(string audioName, object owner)
    {
        if (multipleAudioDictionary.ContainsKey(audioName))
        {
            var units = multipleAudioDictionary[audioName];
            foreach (MultipleAudioUnit unit in units)
            {
                if (unit.owner == owner)
                {
                    unit.audio.Stop();
                }
            }
        }
    }

    public AudioClip GetAudioClip(string audioName)
    {
        // Uses the indexer, so an unknown name throws KeyNotFoundException where the other lookups
        // return quietly.
        return multipleAudioDictionary[audioName][0].audio.clip;
    }
}
