/*
 * Loads Spine skeleton animations through AssetManager, picks left or right skins, and counts
 * named events in an animation. Counting starts at TextKeyCountCacheHelperUtil.Cache, which looks
 * up the shared TextKeyCountCache by hashes of path, animation name and event name. On a miss it
 * falls through to the TextKeyCount overloads and stores only positive results back in the cache.
 */
namespace Game.SceneUtility
{
    public class Animation
    {
        public static void Load(ref SkeletonAnimation animation, string path, string aniName, bool loop = true)
        {
            // The data asset is swapped in first, then Reset and Update run, and only then is the
            // animation set on track 0.
            var skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
            animation.skeletonDataAsset = skeletonDataAsset;
            animation.Reset();
            animation.Update();
            animation.state.SetAnimation(0, aniName, loop);
        }

        public static void LoadDraderex(ref SkeletonAnimation animation, string path, E_SkinDirection direction,
            string aniName = "idle", bool loop = true)
        {
            Load(ref animation, path, aniName, loop);
            // The skin is applied only after Load has assigned the new data asset.
            SetDraderexSkin(direction, ref animation.skeleton);
        }

        public static void SetDraderexSkin(E_SkinDirection direction, ref Spine.Skeleton skeleton)
        {
            if (skeleton == null) { return; }

            // A skeleton without an "L" skin keeps its current skin for either direction. A right
            // request falls back to "L" when no "R" skin exists, so a skeleton with only "L" shows
            // "L" facing right.
            if (skeleton.data.FindSkin("L") == null) { return; }

            if (direction == E_SkinDirection.Left)
            {
                skeleton.SetSkin("L");
            }
            else
            {
                if (skeleton.data.FindSkin("R") == null)
                {
                    skeleton.SetSkin("L");
                }
                else
                {
                    skeleton.SetSkin("R");
                }
            }
        }

        public static bool TextKeyCount(Spine.Animation animation, string textKey, out int count)
        {
            count = 0;
            foreach (var timeline in animation.Timelines)
            {
                // Only timelines whose exact type is EventTimeline are counted; this type
                // comparison skips a subclass of it.
                if (timeline.GetType() != typeof(Spine.EventTimeline))
                {
                    continue;
                }

                var eventTimeline = (Spine.EventTimeline)timeline;
                for (int i = 0; i < eventTimeline.Events.Length; ++i)
                {
                    var e = eventTimeline.Events[i];
                    // Each event whose data name equals textKey adds one, across all event
                    // timelines, so two timelines holding 2 and 1 matching events give count 3 and
                    // return true.
                    if (e.Data.name != textKey) { continue; }
                    ++count;
                }
            }

            return (count > 0) ? true : false;
        }

        public static int TextKeyCount(Spine.SkeletonData data, string aniName, string textKey)
        {
            int count = 0;

            var animation = data.FindAnimation(aniName);
            // A missing animation and an animation without matching events both give 0.
            if (animation == null) { return count; }

            if (!TextKeyCount(animation, textKey, out count))
            {
                return count;
            }

            return count;
        }
    }

    public struct TextKeyCountCacheHelperUtil
    {
        public static int Cache(string path, string aniName, string textKey)
        {
            int count = 0;
            if( 
                !TORROVEL.SingleStatic<TextKeyCountCache>.Instance.FindTextKeyCount(path.GetHashCode(), aniName.GetHashCode(), textKey.GetHashCode(), out count) 
             )
            {
                var scriptableObject = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
                var data = scriptableObject.GetAnimationStateData().skeletonData;

                count = Animation.TextKeyCount(data, aniName, textKey);
                // Zero counts are returned without being cached. A path, animation and key with no
                // events therefore reloads the asset and recounts on every call.
                if (count <= 0) { return count; }

                TORROVEL.SingleStatic<TextKeyCountCache>.Instance.AddTextKeyCount(path.GetHashCode(), aniName.GetHashCode(), textKey.GetHashCode(), count);
            }

            return count;
        }
    }

    /// <summary>
    /// Maps a (path hash, animation-name hash) pair to a list of (event-name hash, count) pairs,
    /// and each list is searched linearly.
    /// </summary>
    public class TextKeyCountCache : TORROVEL.SingleStatic<TextKeyCountCache>
    {
        /// <summary>
        /// [ (pathHash, nameHash), [ (textKeyHash, Count )]]
        /// </summary>
        private System.Collections.Generic.Dictionary<
            System.Collections.Generic.KeyValuePair<int, int>, 
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>>
                                                      >
                                                        m_cached = 
            new System.Collections.Generic.Dictionary<
                System.Collections.Generic.KeyValuePair<int, int>,
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>>
                                                      >();

        public void AddTextKeyCount(int pathHash, int nameHash, int textKeyHash, int count)
        {
            var key = new System.Collections.Generic.KeyValuePair<int, int>(pathHash, nameHash);
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>> keyGroupList = null;
            // The per-animation list is created the first time a key pair is added.
            if (!m_cached.TryGetValue(key, out keyGroupList))
            {
                keyGroupList = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>>();
                m_cached.Add(key, keyGroupList);
            }

            AddKeyGroup(keyGroupList, textKeyHash, count);
        }

        public bool FindTextKeyCount(int pathHash, int nameHash, int textKeyHash, out int textKeyCount)
        {
            var key = new System.Collections.Generic.KeyValuePair<int, int>(pathHash, nameHash);
            textKeyCount = 0;

            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>> keyGroupList = null;
            // A miss on either the key pair or the event-name hash returns false with textKeyCount
            // 0.
            if (!m_cached.TryGetValue(key, out keyGroupList)) { return false; }

            foreach (var keyGroup in keyGroupList)
            {
                if (keyGroup.Key == textKeyHash)
                {
                    textKeyCount = keyGroup.Value;
                    return true;
                }
            }

            return false;
        }

        public void Clear()
        {
            m_cached.Clear();
        }

        private void AddKeyGroup(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int,int>> keyGroupList, int keyHash, int count)
        {
            foreach (var keyGroup in keyGroupList)
            {
                // The first count stored for an event-name hash is kept and later adds are
                // ignored, so stored counts change only after Clear empties the whole cache.
                if (keyHash == keyGroup.Key) { return; }
            }

            keyGroupList.Add(new System.Collections.Generic.KeyValuePair<int, int>(keyHash, count));
        }
    }
}
