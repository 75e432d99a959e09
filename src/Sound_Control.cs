/*
 * Plays the game's background music, looping ambience and sound effects through Unity
 * AudioSources, loading each clip from Resources on first use and caching it by its Re_Sound
 * number. Music alternates between two sources: FadeBgm starts the next track silently on the idle
 * one, and Update crossfades them and then makes that one the main source. Effects either go to a
 * chosen slot or rotate through the slot array. The loop source has its own one-second fade in and
 * out, also driven from Update. Music and effects are gated by the SOUND and EFFECT options, read
 * from the save data at each call.
 */
using UnityEngine;
public class Sound_Control : MonoBehaviour
{

    // サウンドソース
    public AudioSource[] audio_effect;
    /// <summary>
    /// audio_music and audio_music2 take turns as the main music source; these and any empty effect
    /// slot fall back in Awake to the component's own AudioSource, while audio_loop and
    /// audio_oneshot have no fallback.
    /// </summary>
    public AudioSource audio_music;
    public AudioSource audio_music2;
    public AudioSource audio_loop;
    public AudioSource audio_oneshot;

    /// <summary>
    /// Whichever of the two music sources carries the current track; the single-source music calls
    /// act on it, and it changes only when a crossfade finishes.
    /// </summary>
    private AudioSource audio_music_main;

    private int audio_index;    //　ソースのインデックス
    /// <summary>
    /// Set to the number of effect slots in Awake, so it is a count rather than the last valid
    /// index.
    /// </summary>
    private int audio_Maxindex; // インデックスの最大値
    /// <summary>
    /// Loop volume at the moment the current loop fade began, used as the Lerp origin.
    /// </summary>
    private float audio_loop_volume = 1.0f;    //　ループ再生の音量
    /// <summary>
    /// Seconds since the loop fade began, fed straight in as the Lerp factor.
    /// </summary>
    private float audio_loop_volume_fade_time;   //　ループ再生のボリュームのフェードイン、アウト時間
    private bool _fadeInLoop;     // ループのフェードイン
    private bool _fadeOutLoop;    // ループのフェードアウト

    /// <summary>
    /// Clip cache indexed by Re_Sound value, created in Awake with SOUND_MAX empty slots and filled
    /// by GetAudioClip.
    /// </summary>
    private AudioClip[] audio_clips;
    /// <summary>
    /// Crossfade length in seconds, elapsed time and running flag; FadeBgm sets them and Update
    /// advances them.
    /// </summary>
    private float _fadeTime;
    private float _fadeDeltaTime;
    private bool _fadeBgm;

    public bool _testSoundList;
    /// <summary>
    /// Resources paths in Re_Sound order: entry i is loaded for Re_Sound value i, so the two must
    /// stay aligned and this list needs at least SOUND_MAX entries.
    /// </summary>
    private readonly string[] _audioClipNames = { "sound/bgm_menu",
                                                  "sound/bgm_gameover",
                                                  "sound/bgm_ingame1",
                                                  "sound/bgm_ingame2",
                                                  "sound/bgm_title",
                                                  "sound/bgm_dungeon",

                                                  "sound/eff_ice",
                                                  "sound/eff_wood",
                                                  "sound/eff_coin",
                                                  "sound/eff_npc",
                                                  "sound/eff_ball",
                                                  "sound/eff_triger",
                                                  "sound/eff_cannon",
                                                  "sound/eff_bomb",
                                                  "sound/eff_button",
                                                  "sound/eff_levelup",
                                                  "sound/eff_mission",
                                                  "sound/eff_jump",
                                                  "sound/eff_number",
                                                  "sound/eff_newrecord",
                                                  "sound/eff_meteo",
                                                  "sound/eff_alert",
                                                  "sound/eff_bokjoo",
                                                  "sound/eff_warf",
                                                  "sound/eff_result",
                                                  "sound/eff_revival",
                                                  "sound/eff_star",
                                                  "sound/eff_hak",
                                                  "sound/eff_jara",
                                                  "sound/eff_tiger",
                                                  "sound/eff_ager",
                                                  "sound/eff_dragon",

                                                  "sound/voi_ready",
                                                  "sound/voi_start" };

    /// <summary>
    /// Drops every cached clip reference so the next GetAudioClip reloads from Resources;
    /// audio_clips must already exist, which Awake provides.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < (int)Re_Sound.SOUND_MAX; i++)
        {
            audio_clips[i] = null;
        }
    }

    ~Sound_Control()
    {
        // The null check covers an instance that is collected without Awake ever having run.
        if (audio_clips != null) Clear();
    }

    void Awake()
    {
        //キャッシュ化
        audio_index = 0;
        audio_Maxindex = audio_effect.Length;

        // The first instance to wake registers itself as the shared BaseGame.sound; later
        // instances leave it unchanged.
        if (BaseGame.sound == null)
        {
            BaseGame.sound = GetComponent<Sound_Control>();
        }

        for (int i = 0; i < audio_effect.Length; i++)
        {
            // Empty effect slots all share the component's own AudioSource, so those slots then
            // replace each other's clip when played.
            if (!audio_effect[i] && audio)
            {
                audio_effect[i] = audio;
            }
        }

        if (!audio_music && audio)
        {
            audio_music = audio;
        }

        if (!audio_music2 && audio)
        {
            audio_music2 = audio;
        }


        audio_music_main = audio_music;
        audio_clips = new AudioClip[(int)Re_Sound.SOUND_MAX];
        for (int i = 0; i < (int)Re_Sound.SOUND_MAX; i++)
        {
            audio_clips[i] = null;
        }

        // Loads each clip path in order and stops at the first one Resources cannot find; the
        // loaded clips are not put into the cache.
        if (_testSoundList)
        {
            for (int i = 0; i < (int)Re_Sound.SOUND_MAX; i++)
            {
                if (Resources.Load(_audioClipNames[i]) == null)
                {
                    break;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // ループBGM　フェードイン/フェードアウト
        _FadeIn_Loop();
        _FadeOut_Loop();
        // Crossfade step: with a 2 s fade, 0.5 s in gives dt 0.25, so the main source plays at
        // 0.75 and the other at 0.25. A fade time of 0 makes dt infinite on the first frame with
        // elapsed time, which is clamped to 1 and ends the fade at once.
        if (_fadeBgm)
        {
            _fadeDeltaTime += Time.deltaTime;
            float dt = _fadeDeltaTime / _fadeTime;
            if (dt >= 1.0f)
            {
                dt = 1.0f;
                _fadeBgm = false;
            }

            if (audio_music_main == audio_music)
            {
                audio_music.volume = 1 - dt;
                audio_music2.volume = dt;
            }
            else
            {
                audio_music2.volume = 1 - dt;
                audio_music.volume = dt;
            }

            // When the fade ends the incoming source becomes main and the outgoing one is stopped,
            // left at volume 0 until the next FadeBgm.
            if (_fadeBgm == false)
            {
                if (audio_music_main == audio_music)
                {
                    audio_music_main = audio_music2;
                    audio_music.Stop();
                }
                else
                {
                    audio_music_main = audio_music;
                    audio_music2.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Loads on first request and caches the result; a path Resources cannot find yields null,
    /// which is retried on every later call. index must be below SOUND_MAX.
    /// </summary>
    public AudioClip GetAudioClip(int index)
    {
        AudioClip clip = audio_clips[index];
        if (clip == null)
        {
            clip = (AudioClip)Resources.Load(_audioClipNames[index]);
            audio_clips[index] = clip;
        }

        return clip;
    }

    /// <summary>
    /// Starts nextBgm looping at volume 0 on the source that is not main and lets Update raise it.
    /// Calling again mid-fade restarts the timer and reuses the same idle source, since main has
    /// not changed yet. With the SOUND option off nothing new plays, but the fade still runs and
    /// swaps the sources.
    /// </summary>
    public void FadeBgm(float fadeTime, Re_Sound nextBgm)
    {
        _fadeTime = fadeTime;
        _fadeDeltaTime = 0;
        _fadeBgm = true;

        if (audio_music_main == audio_music)
        {
            audio_music2.volume = 0;
            Play_Music(nextBgm, true, audio_music2);
        }
        else
        {
            audio_music.volume = 0;
            Play_Music(nextBgm, true, audio_music);
        }
    }

    //　エフェクト再生
    public void Play_Sound(Re_Sound _index, int _audioindex, bool _isloop)
    {
        // The clip is loaded and cached even when effects are turned off; _audioindex must be a
        // valid slot.
        AudioClip clip = GetAudioClip((int)_index);
        if (SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.EFFECT])
        {
            audio_effect[_audioindex].loop = _isloop;
            audio_effect[_audioindex].clip = clip;
            audio_effect[_audioindex].Play();
        }
    }

    public void Play_OneShot(Re_Sound _index)
    {
        AudioClip clip = GetAudioClip((int)_index);
        if (SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.EFFECT])
        {
            audio_oneshot.PlayOneShot(clip);
        }
    }

    //　エフェクト再生（複数音鳴らす用）
    public void Play_MultySound(Re_Sound _index)
    {
        // Rotates through the slots: with 3 slots, calls use 0, 1, 2, 0 and so on, each restarting
        // whatever that slot was still playing.
        Play_Sound(_index, audio_index, false);
        audio_index++;

        if (audio_index > audio_Maxindex - 1)
        {
            audio_index = 0;
        }
    }

    //　BGM再生
    void Play_Music(Re_Sound _index, bool _isloop, AudioSource source)
    {
        // Unlike Play_Sound, the clip is loaded only when music is enabled.
        if (SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.SOUND])
        {
            AudioClip clip = GetAudioClip((int)_index);
            source.loop = _isloop;
            source.clip = clip;
            source.Play();
        }
    }

    //　BGM再生
    public void Play_Music(Re_Sound _index, bool _isloop)
    {
        // During a crossfade main is still the outgoing source, so this replaces the track that is
        // fading out.
        Play_Music(_index, _isloop, audio_music_main);
    }

    public bool Play_MusicIsPlaying()
    {
        if (audio_music_main.isPlaying)
        {
            return true;
        }

        return false;
    }

    public bool Play_MusicIsPlaying(Re_Sound _index)
    {
        AudioClip clip = GetAudioClip((int)_index);
        // The clip check is by reference, which matches because GetAudioClip hands back the same
        // cached instance that was assigned.
        if (audio_music_main.isPlaying && audio_music_main.clip == clip)
        {
            return true;
        }

        return false;
    }

    //　ループ再生
    public void Play_Loop(Re_Sound _index)
    {
        // The SOUND option is checked here and again inside Play_Music.
        if (SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.SOUND])
        {
            Play_Music(_index, true, audio_loop);
        }
    }

    // ループ停止
    public void Stop_Loop()
    {
        audio_loop.Stop();
    }


    public bool Play_LoopPlaying(Re_Sound _index)
    {
        AudioClip clip = GetAudioClip((int)_index);
        if (audio_loop.isPlaying && audio_loop.clip == clip)
        {
            return true;
        }

        return false;
    }

    // ループフェードイン
    public void FadeIn_Loop()
    {
        // The start volume and timer are reset even when the loop is not playing, but the flags
        // change only while it plays. Fading in from 0.4, the volume after 0.5 s is 0.7.
        audio_loop_volume = audio_loop.volume;
        audio_loop_volume_fade_time = 0.0f;

        if (audio_loop.isPlaying)
        {
            _fadeOutLoop = false;
            _fadeInLoop = true;
        }
    }

    // ループフェードアウト
    public void FadeOut_Loop()
    {
        // Fading out from 0.4, the volume after 0.5 s is 0.2. Each fade clears the other's flag,
        // so only one runs at a time.
        audio_loop_volume = audio_loop.volume;
        audio_loop_volume_fade_time = 0.0f;

        if (audio_loop.isPlaying)
        {
            _fadeOutLoop = true;
            _fadeInLoop = false;
        }
    }

    // ループフェードアウト
    void _FadeOut_Loop()
    {
        if (!_fadeOutLoop)
        {
            return;
        }

        // 1秒費やしてフェードアウト
        audio_loop_volume_fade_time += Time.deltaTime;
        // Mathf.Lerp clamps its factor at 1, so the volume lands exactly on 0; the source is not
        // stopped and keeps playing silently.
        audio_loop.volume = Mathf.Lerp(audio_loop_volume, 0.0f, audio_loop_volume_fade_time);

        if (audio_loop.volume <= 0)
        {
            _fadeOutLoop = false;
        }
    }

    // ループフェードイン
    void _FadeIn_Loop()
    {
        if (!_fadeInLoop)
        {
            return;
        }

        // 1秒費やしてフェードイン
        audio_loop_volume_fade_time += Time.deltaTime;
        // The clamped factor lands the volume exactly on 1, which ends the fade.
        audio_loop.volume = Mathf.Lerp(audio_loop_volume, 1.0f, audio_loop_volume_fade_time);

        if (audio_loop.volume >= 1.0f)
        {
            _fadeInLoop = false;
        }
    }

    //　スマホのマナーモード等の切り替え時
    public void Play_SoundOn()
    {
        // Restores only the main music and loop volumes; effects stopped by Play_SoundOff are not
        // restarted, and a running crossfade overwrites these volumes on the next Update.
        audio_music_main.volume = 1.0f;
        audio_loop.volume = 1.0f;
    }

    //　スマホのマナーモード等の切り替え時
    public void Play_SoundOff()
    {
        Stop_Sound();
        audio_music_main.volume = 0.0f;
        audio_loop.volume = 0.0f;
    }

    //　全エフェクト停止
    public void Stop_Sound()
    {
        for (int i = 0; i < audio_effect.Length; i++)
        {
            audio_effect[i].Stop();
        }
    }

    //　エフェクト停止
    public void Stop_Sound(int _index)
    {
        audio_effect[_index].Stop();
    }

    //　BGM停止
    public void Stop_Music()
    {
        audio_music_main.Stop();
    }

    // 中断
    public void Pause_Play()
    {
        // Pauses the effects and the main music only; the loop, one-shot and idle music sources
        // keep running.
        for (int i = 0; i < audio_effect.Length; i++)
        {
            audio_effect[i].Pause();
        }

        audio_music_main.Pause();
    }

    // ボリュームオフ
    public void Pause_MainPlay()
    {
        // Volume-only mute: the track keeps playing and its position advances. With the SOUND
        // option off this does nothing.
        if (SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.SOUND])
        {
            audio_music_main.volume = 0.0f;
        }
    }

    // ボリュームオン
    public void Reaume_MainPlay()
    {
        if (SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.SOUND])
        {
            audio_music_main.volume = 1.0f;
        }
    }

    //　全てのソース停止
    public void Stop_ALLPlay()
    {
        // The loop, one-shot and non-main music sources are left as they are.
        for (int i = 0; i < audio_effect.Length; i++)
        {
            audio_effect[i].Stop();
        }
        audio_music_main.Stop();
    }
}
