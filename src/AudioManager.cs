using UnityEngine;
using System;

// Plays the music, the film voices and the card voices, one AudioSource a channel, each at its channel's volume.
[Serializable()]
public class AudioManager : MonoBehaviour
{
    public AudioSource MusicSource;
    public AudioSource VoiceSource;
    public AudioSource CardVoiceSource;
    // Music by type, film voices by voice id, card voices by name ("Card <show id> Voice <type>").
    public AudioClip[] MusicClipArr;
    public AudioClip[] VoiceClipArr;
    public AudioClip[] CardVoiceClipArr;

    public int MusicType = -1;
    public int VoiceID = -1;
    public int ShowCardID = -1;
    public int ShowCardVoiceType = -1;
    public float MusicVolume = 1.0f;
    public float EffectVolume = 1.0f;
    public float VoiceVolume = 1.0f;

    // 0 intro, 1 menu, 2 battle music; the music that plays goes on unless restart is set.
    public void CastTypeMusic(int type, bool restart)
    {
        if(type == MusicType && !restart && MusicSource.isPlaying)
            return;
        MusicType = type;
        Play(MusicSource, MusicClipArr[type]);
    }

    // -1 stops the voice.
    public void CastTypeVoice(int id)
    {
        VoiceID = id;
        if(id < 0)
            VoiceSource.Stop();
        else
            Play(VoiceSource, VoiceClipArr[id]);
    }

    public void CastShowCardVoice(int showID, int type)
    {
        ShowCardID = showID;
        ShowCardVoiceType = type;
        Play(CardVoiceSource, Array.Find(CardVoiceClipArr, clip => clip.name == "Card " + showID + " Voice " + type));
    }

    public void SetMusicVolume(float value)
    {
        MusicVolume = MusicSource.volume = value;
    }

    public void SetEffectVolume(float value)
    {
        EffectVolume = value;
    }

    public void SetVoiceVolume(float value)
    {
        VoiceVolume = VoiceSource.volume = CardVoiceSource.volume = value;
    }

    void Play(AudioSource source, AudioClip clip)
    {
        source.Stop();
        source.clip = clip;
        source.Play();
    }
}
