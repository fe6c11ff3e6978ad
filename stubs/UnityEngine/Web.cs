// Stand-in for the Unity engine's web, asset bundle and Android members (UnityEngine.WWW,
// Caching, AssetBundle, TextAsset, AndroidJavaObject).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	// A real HTTP GET; a coroutine that yields it resumes once it is done.
	public class WWW : IDisposable {
		HttpClient client = new HttpClient();
		internal Task<byte[]> download;

		public WWW(string url) { download = client.GetByteArrayAsync(url); }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public string error { get { return download.IsCompletedSuccessfully ? null : download.Exception.InnerException.Message; } }
		public string data { get { return System.Text.Encoding.UTF8.GetString(download.Result); } }
		public AssetBundle assetBundle { get { return new AssetBundle(download.Result); } }

		public void Dispose() { client.Dispose(); }
	}

	public static class Caching {
		public static bool ready { get { return true; } }
	}

	// A bundle is a zip archive whose entries are the bundle's assets by name.
	public class AssetBundle : Object {
		ZipArchive archive;

		internal AssetBundle(byte[] data) { archive = new ZipArchive(new MemoryStream(data)); }

		public Object Load(string name, Type type) {
			ZipArchiveEntry entry = archive.GetEntry(name);
			if (entry == null) return null;
			if (type == typeof(TextAsset)) return new TextAsset { name = name, text = new StreamReader(entry.Open()).ReadToEnd() };
			return new Sprite { name = name };
		}

		public void Unload(bool unloadAllLoadedObjects) { archive.Dispose(); }
	}

	public class TextAsset : Object {
		public string text;
	}

	// Bound to the .NET class of that full name in the running program; where there is none it
	// throws, as Unity does off Android.
	public class AndroidJavaObject {
		object target;

		public AndroidJavaObject(string className) {
			target = Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
		}

		public T Call<T>(string methodName, params object[] args) { return (T)target.GetType().GetMethod(methodName).Invoke(target, args); }

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
	}
}
