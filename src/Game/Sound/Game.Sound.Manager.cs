/*
 * Pools Unity AudioSources for sound effects and owns one separate background-music source, all
 * created on a single "Sounds" GameObject under TopManager in OnBegin. An effect plays on a free
 * source taken from m_unused, which then moves to m_used. OnFixedUpdate returns finished sources
 * to m_unused, so playback capacity depends on that per-tick recycling. Volume and mute state live
 * in fields that are loaded from SaveData at startup or in ReStore, pushed to live sources by the
 * property setters, and written back only through the Save methods. OnBegin must run before any
 * play call, because the pool and the background source are created there.
 */
using Share;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game
{
    namespace Sound
    {
        public class Manager : IManager<Manager>
        {
            /// <summary>
            /// Number of pooled effect sources; PlaySound refuses new sounds once this many are in
            /// use.
            /// </summary>
            public const int CHANNEL_MAX = 16;

            /// <summary>
            /// SaveData flag set to 1 after the first-run defaults have been written; OnBegin reads
            /// it to choose between writing defaults and loading saved values.
            /// </summary>
            private const string INIT_KEY = "Init_Key";
            private const string BG_SAVE_KEY = "BG_Volume";
            private const string EFFECT_SAVE_KEY = "EFFECT_Volume";

            /// <summary>
            /// These keys receive the same value as the current volume keys whenever a volume is
            /// saved.
            /// </summary>
            private const string PREV_BG_SAVE_KEY = "Prev_Bg_Save_Key";
            private const string PREV_EFF_SAVE_KEY = "Prev_Eff_Save_Key";

            private const string BG_MUTE_KEY = "BG_Mute";
            private const string EFFECT_MUTE_KEY = "Effect_Mute";

            private const float DEFAULT_BG_VOLUME = 0.5f;
            private const float DEFAULT_EFF_VOLUME = 1.0f;

            /// <summary>
            /// Dedicated music source kept outside the effect pool, so StopAllSounds and
            /// OnFixedUpdate never touch it.
            /// </summary>
            private AudioSource m_background = null;

            private bool m_isMuteEffect = false;
            private bool m_isMuteBackGround = false;

            /// <summary>
            /// After OnBegin, each of the CHANNEL_MAX pooled sources sits in exactly one of these
            /// two lists.
            /// </summary>
            private List<AudioSource> m_used = new List<AudioSource>();
            private List<AudioSource> m_unused = new List<AudioSource>();

            private float m_bgVolume = DEFAULT_BG_VOLUME;
            private float m_effectVolume = DEFAULT_EFF_VOLUME;
            /// <summary>
            /// Setting this applies the value to the background source at once but does not persist
            /// it and does not consult IsMuteBackGround; SaveBackGroundVolume stores it.
            /// </summary>
            public float BGVolume
            {
                get
                {
                    return m_bgVolume;
                }
                set
                {
                    m_bgVolume = value;
                    if (null != m_background)
                    {
                        m_background.volume = m_bgVolume;
                    }
                }
            }
            /// <summary>
            /// Applies the new volume to every effect source currently in m_used; PlaySound sets
            /// the volume again on each new play.
            /// </summary>
            public float EffectVolume
            {
                get
                {
                    return m_effectVolume;
                }
                set
                {
                    m_effectVolume = value;
                    for (int i = 0; i < m_used.Count; i++)
                    {
                        AudioSource source = m_used[i];
                        source.volume = m_effectVolume;
                    }
                }
            }

            /// <summary>
            /// Muting zeroes m_effectVolume itself rather than only gating playback, so unmuting
            /// has to reload the last saved effect volume from SaveData (0 if none was saved). A
            /// change made through EffectVolume and never saved is lost on unmute. The flag itself
            /// is stored only by SaveMuteEffect.
            /// </summary>
            public bool IsMuteEffect
            {
                get
                {
                    return m_isMuteEffect;
                }
                set
                {
                    m_isMuteEffect = value;
                    if (m_isMuteEffect)
                    {
                        m_effectVolume = 0.0f;
                    }
                    else
                    {
                        m_effectVolume = SaveData.Instance.GetFloat(EFFECT_SAVE_KEY, 0.0f); //기존 볼륨 설정으로 되돌리기
                    }

                    for (int i = 0; i < m_used.Count; i++)
                    {
                        AudioSource source = m_used[i];
                        source.volume = m_effectVolume;
                    }
                }
            }
            /// <summary>
            /// Works like IsMuteEffect for the background: muting zeroes m_bgVolume, and unmuting
            /// reloads BG_SAVE_KEY.
            /// </summary>
            public bool IsMuteBackGround
            {
                get
                {
                    return m_isMuteBackGround;
                }
                set
                {
                    m_isMuteBackGround = value;
                    if (m_isMuteBackGround)
                    {
                        m_bgVolume = 0.0f;
                    }
                    else
                    {
                        m_bgVolume = SaveData.Instance.GetFloat(BG_SAVE_KEY, 0.0f); //기존 볼륨 설정으로 되돌리기
                    }

                    if (null != m_background)
                    {
                        m_background.volume = m_bgVolume;
                    }
                }
            }

            /// <summary>
            /// Builds the pool and loads settings; until this runs, m_unused is empty and
            /// m_background is null.
            /// </summary>
            public override void OnBegin()
            {
                GameObject go = new GameObject("Sounds");
                go.transform.parent = TopManager.transform;

                // All pooled sources share one GameObject, and the background source is added
                // after them so it never enters the pool.
                for (int i = 0; i < CHANNEL_MAX; i++)
                {
                    m_unused.Add(go.AddComponent<AudioSource>());
                }

                m_background = go.AddComponent<AudioSource>();

                //-save 내 볼륨조절 가져오기

                bool isInit = SaveData.Instance.GetInt(INIT_KEY, 0) == 1 ? true : false;
                // First launch: store the defaults. The Save calls write the fields, which still
                // hold their DEFAULT initializers at this point, so the defaults reach SaveData
                // before INIT_KEY is set.
                if (false == isInit)
                {
                    SaveData.Instance.SetFloat(PREV_BG_SAVE_KEY, DEFAULT_BG_VOLUME);
                    SaveData.Instance.SetFloat(PREV_EFF_SAVE_KEY, DEFAULT_EFF_VOLUME);

                    SaveBackGroundVolume(DEFAULT_BG_VOLUME);
                    SaveEffectVolume(DEFAULT_EFF_VOLUME);
                    SaveData.Instance.SetInt(INIT_KEY, 1);

                    m_bgVolume = DEFAULT_BG_VOLUME;
                    m_effectVolume = DEFAULT_EFF_VOLUME;
                    m_isMuteBackGround = false;
                    m_isMuteEffect = false;
                }
                else
                {
                    // Later launches restore volumes and mute flags. A restored mute flag does not
                    // zero the volume field here, which is why PlaySound, PlaySound_L and
                    // PlayBackground check the flags at play time.
                    m_bgVolume = SaveData.Instance.GetFloat(BG_SAVE_KEY, 0.0f);
                    m_effectVolume = SaveData.Instance.GetFloat(EFFECT_SAVE_KEY, 0.0f);
                    m_isMuteBackGround = SaveData.Instance.GetInt(BG_MUTE_KEY, 0) == 1 ? true : false;
                    m_isMuteEffect = SaveData.Instance.GetInt(EFFECT_MUTE_KEY, 0) == 1 ? true : false;
                }
            }

            /// <summary>
            /// Pushes m_effectVolume to the playing effect sources; ReStore calls it after
            /// reloading settings.
            /// </summary>
            private void EffectUpdate()
            {
                for (int i = 0; i < m_used.Count; i++)
                {
                    AudioSource source = m_used[i];
                    source.volume = m_effectVolume;
                }
            }

            /// <summary>
            /// Pushes m_bgVolume to the background source once it exists.
            /// </summary>
            private void BackGroundUpdate()
            {
                if (null != m_background)
                {
                    m_background.volume = m_bgVolume;
                }
            }


            private void SetBackGround()
            {
                if (null != m_background)
                {
                    m_background.volume = m_bgVolume;
                }
            }
            /// <summary>
            /// Recycles effect sources whose playback has ended. It iterates from the end so
            /// RemoveAt does not shift entries not yet visited: with 3 used sources and index 1
            /// finished, index 2 has already been checked when index 1 is removed.
            /// </summary>
            public override void OnFixedUpdate()
            {
                for (int i = m_used.Count - 1; i >= 0; --i)
                {
                    AudioSource source = m_used[i];
                    if (false == source.isPlaying)
                    {
                        m_used.RemoveAt(i);
                        m_unused.Add(source);
                    }
                }
            }

            public override void OnEnd()
            {
            }
            /// <summary>
            /// On leaving a scene, stops the music and every effect, and unloads clip data that is
            /// not marked for preload.
            /// </summary>
            public override void OnPrevScene()
            {
                StopBackground();
                stopAllSounds(m_used, m_unused, true);
            }
            public override void OnNextScene()
            {
            }

            /// <summary>
            /// Plays a clip through PlayOneShot with pitch set to playlength, so a larger value
            /// plays faster and higher. Unlike PlaySound, it skips the per-clip limit of 5 and
            /// leaves source.clip and loop as they were. It returns null when no pooled source is
            /// free.
            /// </summary>
            public AudioSource PlaySound_L(AudioClip clip, float playlength)
            {
                // Both guards return null instead of taking over a playing source, so callers must
                // accept a dropped sound.
                if (m_used.Count >= CHANNEL_MAX)
                {
                    return null;
                }

                if (m_unused.Count <= 0)
                {
                    return null;
                }

                AudioSource source = m_unused[0];
                float volume = m_effectVolume;
                // The mute flag is checked here as well because a muted state restored from
                // SaveData can leave m_effectVolume nonzero.
                if (m_isMuteEffect)
                {
                    volume = 0.0f;
                }

                source.pitch = playlength;
                source.PlayOneShot(clip, volume);

                m_unused.Remove(source);
                m_used.Add(source);

                return source;
            }

            /// <summary>
            /// Counts used sources whose clip has the same name as clip, so distinct clip objects
            /// with equal names count together; a null clip gives 0.
            /// </summary>
            int GetMulPlayCount(AudioClip clip)
            {
                if (clip == null)
                    return 0;

                int mulPlayCount = 0;
                for (int i = 0; i < m_used.Count; i++)
                {
                    if (m_used[i] == null || m_used[i].clip == null)
                        continue;

                    if (m_used[i].clip.name == clip.name)
                    {
                        mulPlayCount++;
                    }
                }

                return mulPlayCount;
            }

            public AudioSource PlaySound(AudioClip clip)
            {
                if (m_used.Count >= CHANNEL_MAX)
                {
                    return null;
                }

                if (m_unused.Count <= 0)
                {
                    return null;
                }

                // Caps a single clip at 5 simultaneous plays: with 5 sources already holding that
                // clip name, a sixth request returns null.
                int mulPlayCount = GetMulPlayCount(clip);
                if (mulPlayCount >= 5)
                    return null;

                AudioSource source = m_unused[0];
                float volume = m_effectVolume;
                if (m_isMuteEffect)
                {
                    volume = 0.0f;
                }

                // Resets pitch and loop, which a previous PlaySound_L or a caller holding the
                // returned source may have changed. A non-looping source ends, so OnFixedUpdate
                // can recycle it.
                source.pitch = 1.0f;
                source.loop = false;
                source.volume = volume;
                source.clip = clip;
                source.Play();

                m_unused.Remove(source);
                m_used.Add(source);

                return source;
            }

            /// <summary>
            /// The mute Save methods only write SaveData; they do not change the fields or the live
            /// sources.
            /// </summary>
            public void SaveMuteEffect(bool isMute)
            {
                SaveData.Instance.SetInt(EFFECT_MUTE_KEY, isMute ? 1 : 0);
            }
            public void SaveMuteBackGround(bool isMute)
            {
                SaveData.Instance.SetInt(BG_MUTE_KEY, isMute ? 1 : 0);
            }

            /// <summary>
            /// Writes the current m_effectVolume field to both the previous and the current effect
            /// keys, so set EffectVolume before calling it.
            /// </summary>
            public void SaveEffectVolume(float value)
            {
                SaveData.Instance.SetFloat(PREV_EFF_SAVE_KEY, m_effectVolume);
                SaveData.Instance.SetFloat(EFFECT_SAVE_KEY, m_effectVolume);
			}
            /// <summary>
            /// Writes the current m_bgVolume field to both background keys, so set BGVolume before
            /// calling it.
            /// </summary>
            public void SaveBackGroundVolume(float value)
            {
                SaveData.Instance.SetFloat(PREV_BG_SAVE_KEY, m_bgVolume);
                SaveData.Instance.SetFloat(BG_SAVE_KEY, m_bgVolume);
            }
            /// <summary>
            /// Reloads all four settings from SaveData and reapplies the volumes to live sources,
            /// discarding any unsaved changes made through the properties.
            /// </summary>
            public void ReStore()
            {
                m_bgVolume = SaveData.Instance.GetFloat(BG_SAVE_KEY, 0.0f);
                m_effectVolume = SaveData.Instance.GetFloat(EFFECT_SAVE_KEY, 0.0f);
                m_isMuteBackGround = SaveData.Instance.GetInt(BG_MUTE_KEY, 0) == 1 ? true : false;
                m_isMuteEffect = SaveData.Instance.GetInt(EFFECT_MUTE_KEY, 0) == 1 ? true : false;

                EffectUpdate();
                BackGroundUpdate();
            }

            /// <summary>
            /// Stops every pooled effect and returns it to m_unused without unloading clip data;
            /// the background source is not affected.
            /// </summary>
            public void StopAllSounds()
            {
                stopAllSounds(m_used, m_unused, false);
            }
            /// <summary>
            /// Returns null and does nothing when a clip with the same name is already playing, so
            /// repeated calls do not restart the track. Otherwise it replaces the current music,
            /// and the mute flag forces volume 0 for the same reason as in PlaySound_L.
            /// </summary>
            public AudioSource PlayBackground(AudioClip clip, bool loop = true)
            {
                if ((null != m_background.clip) && m_background.isPlaying && (clip.name == m_background.clip.name))
                {
                    return null;
                }

                m_background.clip = clip;
                m_background.loop = loop;
                float volume = m_bgVolume;
                if (m_isMuteBackGround)
                {
                    volume = 0.0f;
                }
                m_background.volume = volume;
                m_background.Play();

                return m_background;
            }

            /// <summary>
            /// Clears the clip only when something is playing, so a later PlayBackground with the
            /// same clip restarts it instead of being skipped.
            /// </summary>
            public void StopBackground()
            {
                if (true == m_background.isPlaying)
                {
                    m_background.Stop();
                    m_background.clip = null;
                }
            }

            /// <summary>
            /// Stops each source in list and moves it to pushList, then clears list. With clear
            /// set, clips not flagged preloadAudioData have their sample data unloaded, so they
            /// stop taking memory after a scene change.
            /// </summary>
            private void stopAllSounds(List<AudioSource> list, List<AudioSource> pushList, bool clear)
            {
                foreach (AudioSource src in list)
                {
                    src.Stop();

                    if (null != src.clip)
                    {
                        if (clear)
                        {
                            if (true != src.clip.preloadAudioData)
                            {
                                src.clip.UnloadAudioData();
                            }
                        }
                    }

                    pushList.Add(src);
                }

                list.Clear();
            }
        }
    }
}
