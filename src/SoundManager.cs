/*
 * Plays background music and reinforce effects through two AudioSources, each with its own mute
 * toggle stored in PlayerPrefs as 1 for on and 0 for off. Start reads both stored states. A stored
 * 0 is applied by calling the same handler the buttons use, which flips the mute flag from its
 * default of false, swaps the two switch objects and rewrites the key. Effects play only while
 * unmuted, and each new clip cuts off the one before it.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    // BGM 효과음
    public AudioSource bgmAudioSource;
    public bool bgmMuteMode = false;
    public GameObject[] bgmSwitch;

    // 버튼 효과음
    public AudioSource sfxAudioSource;
    public bool sfxMuteMode = false;
    public GameObject[] sfxSwitch;
    // 강화 효과음
    public AudioClip[] enchantSound;

    private void Start()
    {
        LoadSavedBgmStatus();
        LoadSavedSfxStatus();
    }

    private void LoadSavedBgmStatus()
    {
        // -1 stands for a missing key, which is treated like on, so music plays by default.
        int key_status = -1;
        
        if (PlayerPrefs.HasKey("BGM_STATUS"))
        {
            key_status = PlayerPrefs.GetInt("BGM_STATUS");
        }

        // 끔 설정됨
        if (key_status == 0)
        {
            // Toggling from the default unmuted flag mutes, stops the source and saves 0 again.
            OnClickBgmOnOff();
        }

        // 켬 설정됨
        else
        {
            bgmAudioSource.Play();
        }
    }

    private void LoadSavedSfxStatus()
    {
        int key_status = -1;

        if (PlayerPrefs.HasKey("SFX_STATUS"))
        {
            key_status = PlayerPrefs.GetInt("SFX_STATUS");
        }

        // 끔 설정됨
        if (key_status == 0)
        {
            OnClickSfxOnOff();
        }
    }

    private void PlaySound(AudioClip clip)
    {
        if (!sfxMuteMode)
        {
            // Stopping first ends any effect still playing before the clip is swapped.
            if (sfxAudioSource.clip != null)
            {
                sfxAudioSource.Stop();

            }
            sfxAudioSource.clip = clip;
            sfxAudioSource.Play();
        }
    }

    public void OnClickSfxOnOff()
    {
        sfxMuteMode = !sfxMuteMode;
        int sfx_onOff = 0;

        if (!sfxMuteMode)
        {
            sfxSwitch[0].SetActive(false);
            sfxSwitch[1].SetActive(true);
            sfx_onOff = 1;
        }
        else
        {
            sfxSwitch[0].SetActive(true);
            sfxSwitch[1].SetActive(false);
            sfx_onOff = 0;
        }

        PlayerPrefs.SetInt("SFX_STATUS", sfx_onOff);
        PlayerPrefs.Save();
    }

    public void OnClickBgmOnOff()
    {
        bgmMuteMode = !bgmMuteMode;
        int bgm_onOff = 0;

        if (!bgmMuteMode)
        {
            bgmAudioSource.Play();
            bgmSwitch[0].SetActive(false);
            bgmSwitch[1].SetActive(true);
            bgm_onOff = 1;
        }
        else
        {
            bgmAudioSource.Stop();
            bgmSwitch[0].SetActive(true);
            bgmSwitch[1].SetActive(false);
            bgm_onOff = 0;
        }

        PlayerPrefs.SetInt("BGM_STATUS", bgm_onOff);
        PlayerPrefs.Save();
    }

    public void PlayEnchentSuccessSound()
    {
        PlaySound(enchantSound[0]);
    }

    public void PlayEnchentFailSound()
    {
        PlaySound(enchantSound[1]);
    }

    public void PauseBgm()
    {
        bgmAudioSource.Pause();
    }

    public void ResumeBgm()
    {
        // Play runs only when not muted, so this call never restarts music the player switched
        // off.
        if (!bgmMuteMode)
        {
            bgmAudioSource.Play();
        }
    }
}
