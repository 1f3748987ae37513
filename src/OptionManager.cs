using PelbeLor.Library.Unity;
using UnityEngine;

/// <summary>
/// The sound option, on by default and kept for the next launch.
/// </summary>
public class OptionManager : TMonoSingleton<OptionManager>
{
    private const string m_kSoundKey = "SoundEnable";

    public bool SoundEnable { get { return 1 == PlayerPrefs.GetInt(m_kSoundKey, 1); } }

    public override void Initialize()
    {
        applySound();
    }

    public void ToggleSound()
    {
        PlayerPrefs.SetInt(m_kSoundKey, SoundEnable ? 0 : 1);
        applySound();
    }

    private void applySound()
    {
        AudioListener.volume = SoundEnable ? 1f : 0f;
    }
}
