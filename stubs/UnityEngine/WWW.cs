// Plain stand-in for the Unity engine, written for this project: not Unity's code. WWW does real HTTP
// with HttpClient (form POST, GET) to this machine and the game server; a request completes at the start
// of the next frame. Bundles from
// jar:file:// and LoadFromCacheOrDownload are placeholder bundles: LoadAll gives the host's prefabs
// registered as "<bundle file>/<asset>", Load any prefab of the host or a blank placeholder.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using EngineHost;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        Task<HttpResponseMessage> request;
        byte[] body = new byte[0];

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public AssetBundle assetBundle { get; private set; }
        public byte[] bytes { get { return body; } }
        public string text { get { return Encoding.UTF8.GetString(body); } }
        public string data { get { return text; } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(body); return t; } }

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("jar:") || url.StartsWith("file:"))
            {
                assetBundle = new AssetBundle { name = url };
                isDone = true;
                return;
            }
            try
            {
                if (!Reachable(new Uri(url))) { error = "no connection to " + new Uri(url).Host; isDone = true; return; }
                request = form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                Engine.inFlight.Add(this);
            }
            catch (Exception e) { error = e.Message; isDone = true; }
        }

        // The device reaches this machine and the game server's host (GAME_SERVER_URL) only; any other
        // address answers as an unreachable host, without a lookup.
        static bool Reachable(Uri u)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            return u.IsLoopback || (!string.IsNullOrEmpty(server) && new Uri(server).Host == u.Host);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW("jar:" + url); }

        internal static void AwaitInFlight()
        {
            foreach (WWW w in Engine.inFlight.ToArray()) w.Finish();
            Engine.inFlight.Clear();
        }

        void Finish()
        {
            try
            {
                HttpResponseMessage r = request.GetAwaiter().GetResult();
                body = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
            isDone = true;
        }

        public void Dispose() { }
    }

    public sealed class AssetBundle : Object
    {
        public Object Load(string name) { return Driver.Prefab(name) ?? Driver.Placeholder(typeof(GameObject), name); }
        public Object[] LoadAll() { return LoadAll(typeof(Object)); }
        public Object[] LoadAll(Type type)
        {
            string file = name.Substring(name.LastIndexOf('/') + 1) + "/";
            List<Object> all = new List<Object>();
            foreach (string key in new List<string>(Driver.Prefabs.Keys))
                if (key.StartsWith(file) && type.IsAssignableFrom(typeof(GameObject))) all.Add(Driver.Prefab(key));
            return all.ToArray();
        }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }
}
