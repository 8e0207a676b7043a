/*
 * Tests FileUtil's recursive copy and delete on fresh temp folders, and HttpUtil.HttpPost against
 * DownloadServer serving a temp folder on a loopback port. The HTTP tests write the shared static
 * HttpUtil.server before posting, so each post goes to the port that test picked.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using valdavio.common.util;
using Xunit;

namespace valdavio.tests
{
    public class CommonTests
    {
        private static string NewDir()
        {
            // Each call creates a new, uniquely named folder under the temp directory, so tests
            // never see each other's files.
            return Directory.CreateTempSubdirectory("valdavio").FullName;
        }

        private static int FreePort()
        {
            // Port 0 lets the OS choose a free port; the listener is stopped at once so the caller
            // can bind that port again.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void CopyAllToDirCopiesTheTreeAndOverwrites()
        {
            var src = NewDir();
            var dest = NewDir();
            Directory.CreateDirectory(Path.Combine(src, "a", "b"));
            File.WriteAllText(Path.Combine(src, "a", "b", "deep.txt"), "deep");
            File.WriteAllText(Path.Combine(src, "top.txt"), "new");
            // dest already holds top.txt with "old", so the second assertion proves that the copy
            // overwrites.
            File.WriteAllText(Path.Combine(dest, "top.txt"), "old");

            FileUtil.CopyAllToDir(src, dest);

            Assert.Equal("deep", File.ReadAllText(Path.Combine(dest, "a", "b", "deep.txt")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(dest, "top.txt")));
        }

        [Fact]
        public void DeleteDirRemovesFilesAndSubFolders()
        {
            var dir = NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "f.txt"), "x");

            FileUtil.DeleteDir(dir);

            Assert.False(Directory.Exists(dir));
        }

        [Fact]
        public void HttpPostDownloadsTheFileFromTheStandIn()
        {
            var folder = NewDir();
            Directory.CreateDirectory(Path.Combine(folder, "app"));
            var bytes = new byte[5000];
            // Seed 1 gives the same 5000 bytes on every run.
            new System.Random(1).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(folder, "app", "resource.zip"), bytes);
            var port = FreePort();
            DownloadServer.Start(port, folder);
            HttpUtil.server = "http://127.0.0.1:" + port;

            // DownloadServer maps these form fields to folder/app/resource.zip.
            using (var rsp = HttpUtil.HttpPost("/file/srcdownload", "subject=app&fileName=resource.zip"))
            using (var body = new MemoryStream())
            {
                rsp.GetResponseStream().CopyTo(body);
                Assert.Equal(bytes.Length, rsp.ContentLength);
                Assert.Equal(bytes, body.ToArray());
            }
        }

        [Fact]
        public void HttpPostReturnsNullWhenNothingListens()
        {
            // Nothing listens on the freed port, so the connection fails and HttpPost turns the
            // WebException into null.
            HttpUtil.server = "http://127.0.0.1:" + FreePort();
            Assert.Null(HttpUtil.HttpPost("/file/srcdownload", "subject=app&fileName=resource.zip"));
        }
    }
}
