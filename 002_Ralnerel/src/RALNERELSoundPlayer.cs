using UnityEngine;

/// <summary>
/// Plays the platform's UI sound effects. The clips are Resources "Sound/&lt;SoundName&gt;"; one audio
/// source, kept across scenes, plays them.
/// </summary>
public static class RALNERELSoundPlayer
{
    public enum SoundName { ON_SOUND_BACK, ON_SOUND_CLICK, ON_SOUND_OPEN, ON_SOUND_POPUP }

    private static AudioSource source;

    public static void PlaySoundEff(SoundName name)
    {
        if (source == null)
        {
            GameObject go = new GameObject("RALNERELSoundPlayer");
            Object.DontDestroyOnLoad(go);
            source = go.AddComponent<AudioSource>();
        }
        AudioClip clip = Resources.Load("Sound/" + name) as AudioClip;
        if (clip != null)
        {
            source.PlayOneShot(clip);
        }
    }
}
