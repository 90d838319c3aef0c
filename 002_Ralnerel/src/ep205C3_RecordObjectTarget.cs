using UnityEngine;

/// <summary>
/// Sits on "RecordObjectTarget", whose AudioSource holds the recorded sound. Each tap of the running
/// game plays it; at the game's end the recording is dropped.
/// </summary>
public class ep205C3_RecordObjectTarget : MonoBehaviour
{
    void PlaySound()
    {
        audio.Play();
    }

    void DestoryRecordingSound()
    {
        // Taking the clip away stops it and lets the recording go.
        audio.clip = null;
    }
}
