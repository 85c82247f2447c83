/*
 * Loads assets by path, looking first in the downloaded bundles it holds and then in Resources.
 * Load converts the path to a Resources-relative name without an extension and returns it from the
 * first bundle that contains that name. Otherwise it falls back to Resources.Load and logs a
 * warning when nothing is found. The patch URL and version header are only stored and returned.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// 에셋 매니저. 패치 번들 대신 Resources 에서 읽는다.
    /// </summary>
    public class AssetManager : IManager<AssetManager>
    {
        string m_patchURL = string.Empty;
        VersionHeader m_header = null;
        Dictionary<string, AssetBundle> m_bundles = new Dictionary<string, AssetBundle>();

        public string PatchURL
        {
            get { return m_patchURL; }
        }

        /// <summary>
        /// 받은 번들들 (파일 이름 -> 번들). Load 는 번들을 먼저 찾는다
        /// </summary>
        public Dictionary<string, AssetBundle> GetBundleTree()
        {
            return m_bundles;
        }

        public void ClearBundles()
        {
            foreach (AssetBundle bundle in m_bundles.Values)
            {
                if (bundle != null)
                {
                    // Unload(true) also unloads objects that were already loaded from the bundle.
                    bundle.Unload(true);
                }
            }
            m_bundles.Clear();
        }

        public void SetPatchURL(string url)
        {
            m_patchURL = url;
        }

        /// <summary>
        /// 받은 패치의 버전 헤더. 패치를 받지 않았으면 null (에셋은 Resources 에 있다).
        /// </summary>
        public VersionHeader GetHeader()
        {
            return m_header;
        }

        /// <summary>
        /// path : "Data/GUI/Effect/a_SkeletonData.asset" 처럼 확장자가 붙은 경로도 받는다.
        /// </summary>
        public T Load<T>(string path) where T : Object
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            string resourcePath = path.Replace('\\', '/');
            const string RESOURCES = "Resources/";
            int index = resourcePath.IndexOf(RESOURCES);
            if (index >= 0)
            {
                // Everything up to and including "Resources/" is cut, so
                // "Assets/Resources/Data/GUI/a.asset" becomes "Data/GUI/a.asset".
                resourcePath = resourcePath.Substring(index + RESOURCES.Length);
            }
            if (Path.HasExtension(resourcePath))
            {
                // The extension is then removed, giving "Data/GUI/a", the form that Resources.Load
                // expects.
                resourcePath = resourcePath.Substring(0, resourcePath.Length - Path.GetExtension(resourcePath).Length);
            }

            foreach (AssetBundle bundle in m_bundles.Values)
            {
                // Dictionary order decides which bundle wins when more than one contains the name.
                if (bundle != null && bundle.Contains(resourcePath))
                {
                    return bundle.LoadAsset<T>(resourcePath);
                }
            }

            T asset = Resources.Load<T>(resourcePath);
            if (asset == null)
            {
                Debug.LogWarning("AssetManager : not found " + path);
            }
            return asset;
        }
    }
}
