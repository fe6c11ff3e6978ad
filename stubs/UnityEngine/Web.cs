// Stand-in for the Unity engine's web, asset bundle and Android members (UnityEngine.WWW,
// Caching, AssetBundle, TextAsset, AndroidJavaObject): only what lets the build pass so far.
using System;

namespace UnityEngine {
	public class WWW : IDisposable {
		public WWW(string url) { throw new NotImplementedException(); }
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public string error { get { return null; } }
		public string data { get { return null; } }
		public AssetBundle assetBundle { get { return null; } }
		public void Dispose() { }
	}

	public static class Caching {
		public static bool ready { get { return true; } }
	}

	public class AssetBundle : Object {
		public Object Load(string name, Type type) { return null; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AndroidJavaObject {
		public AndroidJavaObject(string className) { throw new NotImplementedException(); }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void Call(string methodName, params object[] args) { }
	}
}
