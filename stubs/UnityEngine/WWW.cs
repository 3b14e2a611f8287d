// Stand-in of the Unity 4 engine (UnityEngine): WWW. Written from the calls in src/, not Unity's code.
// It loads file:// and http(s):// addresses at once in its constructor (with a short timeout), so that a
// coroutine's `yield return www` resumes the next frame with the text or the error.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public WWW(string url)
        {
            text = "";
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    text = File.ReadAllText(uri.LocalPath);
                }
                else if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                {
                    using (HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult())
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        }
                        else
                        {
                            error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                else
                {
                    error = "Unsupported URL";
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string error { get; private set; }

        public string text { get; private set; }
    }
}
