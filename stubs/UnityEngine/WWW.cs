// Stand-in for the Unity engine: WWW for file:// and http:// URLs; the answer is ready on a later frame.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient sHttp = new HttpClient();
        readonly int mStartFrame;
        readonly Task<byte[]> mTask;

        public WWW(string url)
        {
            this.url = url;
            mStartFrame = Time.frameCount;
            mTask = Fetch(url);
        }

        static Task<byte[]> Fetch(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile) return Task.FromResult(File.ReadAllBytes(uri.LocalPath));
                if (uri.Scheme == "http" || uri.Scheme == "https") return sHttp.GetByteArrayAsync(uri);
                return Task.FromException<byte[]>(new NotSupportedException("unsupported URL " + url));
            }
            catch (Exception e) { return Task.FromException<byte[]>(e); }
        }

        public string url { get; private set; }
        public bool isDone { get { return mTask.IsCompleted && Time.frameCount > mStartFrame; } }
        /// <summary>
        /// Only 0 or 1 in this stub; Unity's WWW reports a fraction in between while the download
        /// runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        public string error
        {
            get
            {
                if (!isDone || !mTask.IsFaulted) return null;
                Exception e = mTask.Exception.GetBaseException();
                if (e is FileNotFoundException || e is DirectoryNotFoundException) return "Couldn't open file " + url;
                HttpRequestException h = e as HttpRequestException;
                return h != null && h.StatusCode != null ? (int)h.StatusCode + " " + h.StatusCode : e.Message;
            }
        }

        public byte[] bytes { get { return isDone && mTask.Status == TaskStatus.RanToCompletion ? mTask.Result : new byte[0]; } }
        public string text { get { return Decode(bytes); } }

        /// <summary>UTF-8 text without a leading byte-order mark.</summary>
        internal static string Decode(byte[] data)
        {
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }

        /// <summary>
        /// Does nothing here, while Unity's Dispose aborts a running download.
        /// </summary>
        public void Dispose() { }
    }
}
