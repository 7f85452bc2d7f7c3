// Replacement for the maker's Obremex.CommonLib.Net.PIWebRequest: an HTTP GET of the URL the
// caller gives.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Obremex.CommonLib.Net
{
    public class PIWebRequest
    {
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; } = 100000;

        /// <summary>
        /// The response body decoded with charset. Tries up to tryCount times; when all fail,
        /// returns "" if ignoreError, else throws the last error. referer may be null.
        /// </summary>
        public string getStringData(string url, string referer, string charset, int tryCount, bool ignoreError)
        {
            for (int i = 1; ; i++)
            {
                try
                {
                    var req = (HttpWebRequest)WebRequest.Create(url);
                    req.Timeout = req.ReadWriteTimeout = Timeout;
                    if (referer != null) req.Referer = referer;
                    using (var resp = req.GetResponse())
                    using (var sr = new StreamReader(resp.GetResponseStream(), Encoding.GetEncoding(charset)))
                        return sr.ReadToEnd();
                }
                catch (Exception)
                {
                    if (i < tryCount) continue;
                    if (ignoreError) return "";
                    throw;
                }
            }
        }
    }
}
