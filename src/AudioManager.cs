using UnityEngine;
using System;

// Keeps what is to be played and at which volume; the stand-in engine has no sound output.
[Serializable()]
public class AudioManager : MonoBehaviour
{
    public int MusicType = -1;
    public int VoiceID = -1;
    public int ShowCardID = -1;
    public int ShowCardVoiceType = -1;
    public float MusicVolume = 1.0f;
    public float EffectVolume = 1.0f;
    public float VoiceVolume = 1.0f;

    // 0 intro, 1 menu, 2 battle music.
    public void CastTypeMusic(int type, bool restart)
    {
        MusicType = type;
    }

    // -1 stops the voice.
    public void CastTypeVoice(int id)
    {
        VoiceID = id;
    }

    public void CastShowCardVoice(int showID, int type)
    {
        ShowCardID = showID;
        ShowCardVoiceType = type;
    }

    public void SetMusicVolume(float value)
    {
        MusicVolume = value;
    }

    public void SetEffectVolume(float value)
    {
        EffectVolume = value;
    }

    public void SetVoiceVolume(float value)
    {
        VoiceVolume = value;
    }
}
