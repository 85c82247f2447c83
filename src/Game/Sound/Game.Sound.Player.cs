/*
 * Static entry points that turn a sound-table id or an asset path into an AudioClip through
 * AssetManager and hand it to the Sound.Manager instance. Table-driven calls pick one of the row's
 * paths at random, and every play call returns silently when no clip is found.
 */
using Share;
using System;
using Game.Table;
using UnityEngine;

namespace Game
{
    namespace Sound
    {
        public class Player
        {
            public static void BGM(E_Type type)
            {
                AudioClip clip = getAudioClip(type);
                if (null == clip)
                {
                    return;
                }

                IManager<Manager>.Instance.PlayBackground(clip);
            }

            /// <summary>
            /// Plays on the background source without looping, so it replaces any current music
            /// instead of using an effect channel.
            /// </summary>
            public static void SoundPlay(E_Type type)
            {
                AudioClip clip = getAudioClip(type);
                if (null == clip)
                {
                    return;
                }
                IManager<Manager>.Instance.PlayBackground(clip,false);
            }

            /// <summary>
            /// Uses the pooled effect channels, so the sound is dropped without notice when the
            /// pool is full or the clip already has 5 plays.
            /// </summary>
            public static void Effect(E_Type type)
            {
                AudioClip clip = getAudioClip(type);
                if (null == clip)
                {
                    return;
                }
                IManager<Manager>.Instance.PlaySound(clip);
            }

            public static void StopBGM()
            {
                IManager<Manager>.Instance.StopBackground();
            }

            public static void StopEffect()
            {
                IManager<Manager>.Instance.StopAllSounds();
            }

            public static AudioClip GetAudioClip(string path)
            {
                AudioClip clip = getAudioClip(path);
                return clip;
            }

            public static void SoundPlay(string path, bool bLoop)
            {
                AudioClip clip = getAudioClip(path);
                if (null == clip)
                {
                    return;
                }
                IManager<Manager>.Instance.PlayBackground(clip, bLoop);
            }

            private static AudioClip getAudioClip(string path)
            {
                return IManager<AssetManager>.Instance.Load<AudioClip>(path);
            }

            private static AudioClip getAudioClip(E_Type type)
            {
                Table.Sound data = Game.Table.Manager.Get<Game.Table.Sound>((int)type);
                if (null == data)
                {
                    return null;
                }

                // Random.Range with int arguments excludes the upper bound, so for 3 paths the
                // index is 0, 1 or 2, each equally likely.
                int random = UnityEngine.Random.Range(0, data.Path.Length);
                return IManager<AssetManager>.Instance.Load<AudioClip>(data.Path[random]);
            }
        }
    }
}
