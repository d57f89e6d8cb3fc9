// Stand-in for the Unity engine: WWW and WWWForm, doing real HTTP through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient mClient = new HttpClient();

        private readonly Task mTask;
        private volatile bool mDone;
        private string mError;
        private byte[] mBytes = new byte[0];

        // GET.
        public WWW(string url)
        {
            mTask = Run(() => mClient.GetAsync(url));
        }

        // POST of the form's fields (application/x-www-form-urlencoded).
        public WWW(string url, WWWForm form)
        {
            mTask = Run(() => mClient.PostAsync(url, new FormUrlEncodedContent(form.mFields)));
        }

        private Task Run(Func<Task<HttpResponseMessage>> send)
        {
            return Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await send())
                    {
                        mBytes = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                            mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    mError = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
                mDone = true;
            });
        }

        // Null on success, else the failure's message.
        public string error
        {
            get { return mDone ? mError : null; }
        }

        public bool isDone
        {
            get { return mDone; }
        }

        public string text
        {
            get { return mDone ? System.Text.Encoding.UTF8.GetString(mBytes) : string.Empty; }
        }

        // The image is not decoded: a blank texture.
        public Texture2D textureNonReadable
        {
            get { return mDone ? new Texture2D() : null; }
        }

        /// <summary>
        /// Does nothing here, and a running request goes on; Unity's Dispose stops a request in
        /// progress and frees its data.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            mFields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }
}
