using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace valdavio.common.util
{
    public static class HttpUtil
    {
        /// <summary>
        /// Root address of the download server, the "server" appSetting of the running program's
        /// config file.
        /// </summary>
        public static string server = ConfigurationManager.AppSettings["server"];

        /// <summary>
        /// Posts param as a form body to server + path. Returns null when the server cannot be
        /// reached, does not answer in time or answers with an error status.
        /// </summary>
        public static HttpWebResponse HttpPost(string path, string param)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(server + path);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.Timeout = 10000;
                var body = Encoding.UTF8.GetBytes(param);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                e.Response?.Dispose();
                return null;
            }
        }
    }
}
