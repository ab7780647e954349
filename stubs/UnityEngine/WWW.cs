// Stand-in for the Unity engine (UnityEngine): a download. It finishes before the constructor
// returns, from an http(s) or file URL; a failure leaves error set and bytes null.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    bytes = File.ReadAllBytes(uri.LocalPath);
                }
                else
                {
                    using (HttpClient client = new HttpClient())
                    {
                        bytes = client.GetByteArrayAsync(uri).Result;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public byte[] bytes { get; private set; }

        public string error { get; private set; }
    }
}
