using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace CallaVik.Tests
{
    /// <summary>
    /// The application server stand-in (stubs/AppServer), run under Mono on a free port of
    /// 127.0.0.1 with small chunks, serving blobs that the tests put into a new folder.
    /// </summary>
    public class AppServerFixture : IDisposable
    {
        /// <summary>
        /// Passed to the server, so each GetBlob reply carries at most 1000 bytes and a longer blob
        /// needs several requests.
        /// </summary>
        public const int ChunkSize = 1000;

        private readonly Process _server;

        public string BlobFolder { get; } = Path.Combine(Path.GetTempPath(), "callavik-blobs-" + Guid.NewGuid().ToString("N"));
        public string Url { get; }

        public AppServerFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _server = Process.Start(new ProcessStartInfo("mono",
                "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppServer.exe") + "\" " + Url + "/ \"" + BlobFolder + "\" " + ChunkSize)
                { UseShellExecute = false, RedirectStandardOutput = true });
            _server.StandardOutput.ReadLine();
        }

        public void Put(int patientId, string table, string field, int key, byte[] data)
        {
            var path = Path.Combine(BlobFolder, patientId.ToString(), table, field, key.ToString());
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        public void Dispose()
        {
            _server.Kill();
            _server.WaitForExit();
        }
    }
}
