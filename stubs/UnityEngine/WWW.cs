// Stand-in for the Unity engine's WWW: a real HTTP GET in the background, through the proxy that
// the http_proxy setting names, if any.
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private CancellationTokenSource m_cancel = new CancellationTokenSource();
        private Task m_task;
        private byte[] m_arrBytes = new byte[0];
        private string m_sError;

        public WWW(string sURL)
        {
            m_task = Download(sURL);
        }

        private async Task Download(string sURL)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                string sProxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
                handler.UseProxy = !string.IsNullOrEmpty(sProxy);
                if (handler.UseProxy) handler.Proxy = new WebProxy(sProxy);
                using (HttpClient client = new HttpClient(handler))
                using (HttpResponseMessage response = await client.GetAsync(sURL, m_cancel.Token))
                {
                    byte[] arrBytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) m_sError = (int)response.StatusCode + " " + response.ReasonPhrase;
                    m_arrBytes = arrBytes;
                }
            }
            catch (Exception e)
            {
                m_sError = e.Message;
            }
        }

        public bool isDone { get { return m_task.IsCompleted; } }
        public string error { get { return isDone ? m_sError : null; } }
        public byte[] bytes { get { return isDone ? m_arrBytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }

        public Texture2D texture
        {
            get
            {
                Texture2D texture = new Texture2D(2, 2);
                // Only a PNG header's width and height are read here, and no pixels. A JPEG leaves
                // the texture at 2 by 2 in this stub, unlike Unity, which decodes JPEG images too.
                texture.LoadImage(bytes);
                return texture;
            }
        }

        public void Dispose() { m_cancel.Cancel(); }
    }
}
