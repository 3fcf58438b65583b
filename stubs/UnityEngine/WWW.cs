// Stand-in for Unity's WWW: a real HTTP GET in the background. The setting GAME_SERVER (for
// example http://127.0.0.1:8090) sends every request to that server in place of the host written in
// the code, so nothing calls the hosts the scripts name.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        public string url { get; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        /// Frames run faster than the clock here, so the answer is awaited when first asked for, as
        /// if the network were fast: runs repeat.
        public bool isDone { get { task.Wait(); return true; } }

        public WWW(string url)
        {
            this.url = Redirect(url);
            task = Fetch();
        }

        /// The request's address with its scheme and host replaced by GAME_SERVER's.
        public static string Redirect(string url)
        {
            var server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server)) return url;
            var u = new Uri(url);
            return server.TrimEnd('/') + u.PathAndQuery;
        }

        async Task Fetch()
        {
            try
            {
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER"))) { error = "no GAME_SERVER set: not calling " + url; return; }
                using var response = await client.GetAsync(url).ConfigureAwait(false);
                text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }

        public void Dispose() { }
    }
}
