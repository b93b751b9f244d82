// Stand-in for the Unity engine (not Unity's code): WWW and WWWForm over real HTTP. The code's URLs stay as
// written; the setting SMOKEHEAD_SERVER ("127.0.0.1:port") maps the code's server host names (*.example) to it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
    }

    public class WWW : IDisposable
    {
        readonly Task task;
        string result = "", failure;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Send(MapHost(url), form);
        }

        /// <summary>The code's server hosts (*.example) point at the address the setting SMOKEHEAD_SERVER names.</summary>
        public static string MapHost(string url)
        {
            var server = Environment.GetEnvironmentVariable("SMOKEHEAD_SERVER");
            var uri = new Uri(url);
            if (string.IsNullOrEmpty(server) || !uri.Host.EndsWith(".example")) return url;
            return uri.Scheme + "://" + server + uri.PathAndQuery;
        }

        async Task Send(string target, WWWForm form)
        {
            try
            {
                var response = await Networking.Http.Send(target, form?.fields);
                result = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { failure = e.InnerException?.Message ?? e.Message; }
        }

        /// <summary>The frame loop's wait: frames are not real time, so a coroutine waiting on a request
        /// resumes in the next frame once the answer (or the transport error) is in.</summary>
        internal bool Finish()
        {
            try { task.Wait(); } catch (AggregateException) { }
            return true;
        }

        public string url { get; }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>Null on success, else the transport or HTTP error.</summary>
        public string error { get { return isDone ? failure : null; } }
        public string text { get { return isDone ? result : ""; } }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>The HTTP transport under WWW.</summary>
    internal static class Http
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        internal static Task<HttpResponseMessage> Send(string url, List<KeyValuePair<string, string>> form)
        {
            return form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form));
        }
    }
}
