/*
 * Creates one AudioSource per background clip and per sound effect on this GameObject at startup,
 * then plays them on request. playGameSFX records an index and restarts play_SFX, which may stop
 * the previous effect, waits a frame, then plays the new one. The music_already_playing flag,
 * shared by Stop_Start_Music, stop_music_duing_game and fade_audio, decides whether fade_audio
 * brings track 0 up to 0.65 or fades it and all effects to silence. Only the first background
 * source is ever played.
 */
using UnityEngine;
using System.Collections;

public class ManagerAudio : MonoBehaviour {
        float origVol = 0.15f;

    public bool stop_audio;
    public bool In_Menu;

    public bool has_BG_MUSIC;
    public int totalAudio_BG;
    public float[] music_vol;
    public AudioClip[] backgroundClips;
    

    public bool has_GAME_SFX;
    public int totalGameSFX;
    public AudioClip[] gameSFXClips;
    public float[] audio_vol;
    public float[] audio_pitch;
    public bool[] audio_rand_pitch;

    AudioSource[] BackgroundMusic;
    AudioSource[] GameAudio_SFX;
    int p_sfx;
    int pre_sfx;
    bool music_already_playing = false;

    

    AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol, float nPitch)
    {   
		// Priority 0 is Unity's highest, so these sources are the last to be dropped when voices
		// run out.
		AudioSource newAudio = gameObject.AddComponent<AudioSource>();
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
        newAudio.pitch = nPitch;
        newAudio.priority = 0;
		return newAudio;
    }

    void Awake()
    {
        stop_audio = false;

        if (has_BG_MUSIC)
        {
            BackgroundMusic = new AudioSource[totalAudio_BG];

            // totalAudio_BG must not exceed the lengths of backgroundClips and music_vol, or
            // indexing throws.
            for (int i = 0; i < totalAudio_BG; i++)
            {
                BackgroundMusic[i] = AddAudio(backgroundClips[i], true, false, music_vol[i], 1f);
            }

        }

        if (has_GAME_SFX)
        {
            GameAudio_SFX = new AudioSource[totalGameSFX];

            // totalGameSFX likewise bounds gameSFXClips, audio_vol and audio_pitch.
            for (int i = 0; i < totalGameSFX; i++)
            {
                GameAudio_SFX[i] = AddAudio(gameSFXClips[i], false, false, audio_vol[i], audio_pitch[i]);
            }

        }
    }

    IEnumerator play_SFX()
    {

        // Only effects 0 and 1 are cut off when another starts; all others may overlap.
        if (pre_sfx == 0 || pre_sfx == 1)
        {
            GameAudio_SFX[pre_sfx].Stop();
        }

        yield return null;

        if (audio_rand_pitch[p_sfx])
        {
            // This overwrites the pitch set in Awake, and it stays after the effect ends.
            GameAudio_SFX[p_sfx].pitch = Random.Range(0.85f, 1f);
        }
        // Restores the volume, which fade_audio may have lowered to zero.
        GameAudio_SFX[p_sfx].volume = audio_vol[p_sfx];
        GameAudio_SFX[p_sfx].Play();

        pre_sfx = p_sfx;
    }

    public void playGameSFX(int sfx)
    {
        p_sfx = sfx;
        if (!stop_audio)
        {
            // The string form lets a second call within the one-frame wait cancel the pending
            // effect, so only the latest plays.
            StopCoroutine("play_SFX");
            StartCoroutine("play_SFX");
        }
    }

    public void Stop_Start_Music(bool opt)
    {
        stop_audio = opt;

        if (has_BG_MUSIC)
        {
            if (stop_audio)
            {
                music_already_playing = false;
                BackgroundMusic[0].Stop();
            }
            else
            {
                // Unmuting restarts music only while In_Menu is set.
                if (In_Menu)
                {                    
                    music_already_playing = true;
                    BackgroundMusic[0].Play();                   
                }
            }
        }
    }

     
    public void stop_music_duing_game(bool stp)
    {
        if(!stop_audio)
        {
            StopCoroutine("fade_audio");
            if(stp)
            {
                music_already_playing = false;
            }
            else
            {
                if (!music_already_playing)
                {
                    music_already_playing = true;
                    // Starting at zero lets the fade-in begin from silence.
                    BackgroundMusic[0].volume = 0f;
                    BackgroundMusic[0].Play();
                }
            }

            StartCoroutine("fade_audio");
        }
    }

    IEnumerator fade_audio()
    {
        float f_a = 0;
        while (f_a < 1f)
        {
            // t reaches 1 after 0.75 seconds; at 60 fps each frame adds about 0.022, so about 34
            // frames.
            f_a += Time.deltaTime / 0.75f;
            float f_vol = 0f;

            if (!music_already_playing)
            {
                f_vol = Mathf.Lerp(0.65f, 0f, f_a);

                for (int i = 0; i < totalGameSFX; i++)
                {
                    GameAudio_SFX[i].volume = Mathf.Lerp(audio_vol[i],0f, f_a);
                }

            }
            else
            {
                f_vol = Mathf.Lerp(0f, 0.65f, f_a);
            }

            BackgroundMusic[0].volume = f_vol;

            yield return null;
        }


        // Music is stopped only after a fade-out has reached zero.
        if (!music_already_playing)
        {
            BackgroundMusic[0].Stop();
        }
    }
    
}
