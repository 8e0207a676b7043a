// Stand-in for the installer's download server, which cannot be had: it serves files from a
// local folder on 127.0.0.1. Usage: download-server <port> <folder>
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;

public static class DownloadServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("Serving " + args[1] + " on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Answers POST /file/srcdownload with &lt;folder&gt;/&lt;subject&gt;/&lt;fileName&gt; from the
    /// form body, and 404 when there is no such file.
    /// </summary>
    public static void Start(int port, string folder)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
                var file = Path.Combine(folder, form["subject"] + "/" + form["fileName"]);
                var response = context.Response;
                if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/file/srcdownload" && File.Exists(file))
                {
                    using (var stream = File.OpenRead(file))
                    {
                        response.ContentLength64 = stream.Length;
                        stream.CopyTo(response.OutputStream);
                    }
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
        }) { IsBackground = true }.Start();
    }
}
