// Stands in for Unity's WWW, WWWForm, UnityEngine.Networking and JsonUtility: real HTTP and file reads, JSON into public fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.Networking;

namespace UnityEngine
{
    /// <summary>
    /// Fields of a POST: url-encoded, or multipart once binary data is added.
    /// </summary>
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) =>
            files.Add((fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream"));

        internal HttpContent Content()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            var multi = new MultipartFormDataContent();
            foreach (var f in fields) multi.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                var part = new ByteArrayContent(f.data);
                part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
                multi.Add(part, f.name, f.file);
            }
            return multi;
        }
    }

    /// <summary>
    /// A download (GET, or POST with a form) run on a background task; a coroutine yielding it waits until isDone.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] data = new byte[0];
        string err;
        AssetBundle bundle;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            string target = Http.Map(url);
            Task.Run(async () =>
            {
                try { data = await Http.Fetch(target, form?.Content(), cancel.Token); }
                catch (IOException) { err = "Couldn't open file " + target; }
                catch (Exception e) { err = e.Message; }
                done = true;
            });
        }

        public string url { get; }
        public bool isDone => done;
        public float progress => done ? 1f : 0f;
        public string error => done ? err : null;
        public byte[] bytes => done ? data : new byte[0];
        public int size => bytes.Length;
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public override bool keepWaiting => !done;

        /// <summary>
        /// The downloaded bytes opened as a bundle (the same one on every read); null when they are no bundle.
        /// </summary>
        public AssetBundle assetBundle => bundle ??= done ? AssetBundle.FromBytes(data, Path.GetFileName(url)) : null;

        public void Dispose() => cancel.Cancel();
    }

    /// <summary>
    /// JSON into an object's public (and [SerializeField]) fields; unknown keys are ignored.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly(), NullValueHandling = NullValueHandling.Ignore };

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type) => type
                .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>
    /// WWW's transport (Unity runs WWW on this namespace's UnityWebRequest).
    /// </summary>
    internal static class Http
    {
        static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Rewrites the URL's prefix by STANDIN_URL_MAP (prefix=replacement;...).
        /// </summary>
        internal static string Map(string url)
        {
            foreach (var pair in StandIn.Setting("STANDIN_URL_MAP", "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && url.StartsWith(pair.Substring(0, eq), StringComparison.Ordinal)) return pair.Substring(eq + 1) + url.Substring(eq);
            }
            return url;
        }

        internal static async Task<byte[]> Fetch(string url, HttpContent post, CancellationToken cancel)
        {
            // file:// URLs and plain paths (what streamingAssetsPath is off Android) read the file.
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return await File.ReadAllBytesAsync(url.Substring(7), cancel);
            if (Path.IsPathRooted(url)) return await File.ReadAllBytesAsync(url, cancel);
            if (StandIn.Setting("STANDIN_OFFLINE", "") == "1") throw new HttpRequestException("Cannot resolve destination host");
            HttpResponseMessage reply;
            try { reply = post == null ? await client.GetAsync(url, cancel) : await client.PostAsync(url, post, cancel); }
            catch (HttpRequestException) { throw new HttpRequestException("Cannot connect to destination host"); }
            using (reply)
            {
                if (!reply.IsSuccessStatusCode) throw new HttpRequestException((int)reply.StatusCode + " " + reply.ReasonPhrase);
                return await reply.Content.ReadAsByteArrayAsync(cancel);
            }
        }
    }
}
