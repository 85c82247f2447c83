// Stand-in for the Unity engine's AssetBundle: the bundle's bytes, as downloaded. Unity's bundle format isn't read here,
// so a bundle lists no assets and loads none.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public byte[] bytes { get; private set; }
        internal AssetBundle(byte[] bytes) { this.bytes = bytes; }
        public Object mainAsset { get { return null; } }
        public bool Contains(string name) { return false; }
        public string[] GetAllAssetNames() { return new string[0]; }
        public Object LoadAsset(string name) { return null; }
        public Object LoadAsset(string name, Type type) { return null; }
        public T LoadAsset<T>(string name) where T : Object { return null; }
        public Object[] LoadAllAssets() { return new Object[0]; }
        public void Unload(bool unloadAllLoadedObjects) { bytes = null; destroyed = true; }
    }
}
