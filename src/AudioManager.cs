/*
 * Central sound player built on two AudioSources. The bgm source is started and stopped as a
 * whole; the effect source plays every clip through PlayOneShot, so effects overlap instead of
 * cutting each other off. Volume toggles set a source to 1 or 0, and Start applies the saved
 * UserData preferences when the scene begins. Other scripts reach it through the static instance
 * property. Stage and piano sounds are picked by index into serialized arrays.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource bgm_audioSource;
    [SerializeField]
    private AudioSource effect_audioSource;

    [SerializeField]
    private AudioClip touchEffect_audioClip;
    [SerializeField]
    private AudioClip enableUI_audioClip;
    [SerializeField]
    private AudioClip acquireItem_audioClip;
    [SerializeField]
    private AudioClip DayReward_audioClip;
    [SerializeField]
    private AudioClip Start_audioClip;
    [SerializeField]
    private AudioClip GameOver_audioClip;
    [SerializeField]
    private AudioClip Inven_Button_audioClip;
    [SerializeField]
    private AudioClip StageClear_audioClip;
    [SerializeField]
    private AudioClip ItemPopup_audioClip;
    [SerializeField]
    private AudioClip ButtonPuzzle_audioClip;
    [SerializeField]
    private AudioClip ButtonPuzzle_fail_audioClip;
    [SerializeField]
    private AudioClip ButtonPuzzle_Success_audioClip;
    [SerializeField]
    private AudioClip Puzzle_Clear_audioClip;
    [SerializeField]
    private AudioClip HintPage_audioClip;
    [SerializeField]
    private AudioClip[] m_Piano_audioClip;

    [SerializeField]
    private AudioClip[] m_Stage_audioClipList;

    private static AudioManager _instance;
    /// <summary>
    /// Lazy lookup: before Awake has stored an instance, FindObjectOfType searches the scene, and
    /// the result is null if no AudioManager exists. Awake overwrites the field, so the last
    /// AudioManager to wake is the one returned.
    /// </summary>
    public static AudioManager instance { get { if (_instance == null) _instance = FindObjectOfType<AudioManager>(); return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        // These calls only mute. When a preference is on, the source keeps its inspector volume.
        if (!UserData.onBgm)
        {
            OnBgm(false);
        }

        if (!UserData.onEffect)
        {
            OnEffect(false);
        }
    }

    public void OnBgm(bool b_on)
    {
        // Volume is all or nothing, so after any call Get_IsOnBgm returns exactly 1 or 0.
        bgm_audioSource.volume = b_on ? 1 : 0;
    }

    public float Get_IsOnBgm()
    {
        // Returns the raw volume as a float, so callers compare it numerically rather than as a
        // bool.
        return bgm_audioSource.volume;
    }

    public void OnEffect(bool b_on)
    {
        effect_audioSource.volume = b_on ? 1 : 0;
    }

    public float Get_IsOnEffect()
    {
        return effect_audioSource.volume;
    }

    public void PlayTouchSound()
    {
        // PlayOneShot respects the effect source's volume, so OnEffect(false) also silences every
        // one-shot played here.
        effect_audioSource.PlayOneShot(touchEffect_audioClip);
    }

    public void PlayEnableUISound()
    {
        effect_audioSource.PlayOneShot(enableUI_audioClip);
    }

    public void PlayAcquireItemSound()
    {
        effect_audioSource.PlayOneShot(acquireItem_audioClip);
    }

    /// <summary>
    /// Plays any clip the caller supplies; PlayUIButtonClickSound2 passes its own serialized clip.
    /// </summary>
    public void PlayEffectSound(AudioClip audioClip)
    {
        effect_audioSource.PlayOneShot(audioClip);
    }


    public void Play_PianoSound(int _pianoIndex)
    {
        effect_audioSource.PlayOneShot(m_Piano_audioClip[_pianoIndex]);
    }

    public void Play_DayReward_Sound()
    {
        effect_audioSource.PlayOneShot(DayReward_audioClip);
    }
       // BGM
    public void Play_StartSound()
    {
        effect_audioSource.PlayOneShot(Start_audioClip);
        // Stopping the music first lets the start clip play alone during the delay.
        bgm_audioSource.Stop();

        // 2초 후에 BGM 시작
        Invoke(nameof(PlayBGM), 2f);
    }
    /// <summary>
    /// Runs only through the Invoke in Play_StartSound, and restarts the bgm clip from its
    /// beginning.
    /// </summary>
    private void PlayBGM()
    {
        bgm_audioSource.Play();
    }
    public void Play_GameOverSound()
    {
        effect_audioSource.PlayOneShot(GameOver_audioClip);
    }
   
    public void Play_Inven_ButtonSound()
    {
        effect_audioSource.PlayOneShot(Inven_Button_audioClip);
    }
    
    public void Play_StageClearSound()
    {
        effect_audioSource.PlayOneShot(StageClear_audioClip);
    }

    public void Play_ItemPopup_Sound()
    {
        effect_audioSource.PlayOneShot(ItemPopup_audioClip);
    }
     public void Play_ButtonPuzzle_Sound()
    {
        effect_audioSource.PlayOneShot(ButtonPuzzle_audioClip);
    }
     public void Play_ButtonPuzzle_fail_Sound()
    {
        effect_audioSource.PlayOneShot(ButtonPuzzle_fail_audioClip);
    }
     public void Play_ButtonPuzzle_Success_Sound()
    {
        effect_audioSource.PlayOneShot(ButtonPuzzle_Success_audioClip);
    }
     public void Play_Puzzle_Clear_Sound()
    {
        effect_audioSource.PlayOneShot(Puzzle_Clear_audioClip);
    }
     public void Play_HintPage_Sound()
    {
        effect_audioSource.PlayOneShot(HintPage_audioClip);
    }

    public void Play_Stage_SoundIndex(int _index)
    {
        // Only in scene Stage_06 with index 14 is the effect source stopped first. That cuts off
        // every one-shot still sounding before the new clip plays. Everywhere else the clips
        // layer.
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_06":
                if (_index == 14)
                    effect_audioSource.Stop();
                break;
        }

        effect_audioSource.PlayOneShot(m_Stage_audioClipList[_index]);
    }
    public void Stop_StageSound()
    {
        // Stops everything on the effect source, not only stage clips.
        effect_audioSource.Stop();
    }
}
