/*
 * Exercises the isolated-storage helper end to end. Files are saved, read, renamed and deleted
 * under nested folders, and application settings are written twice and read back. A web image is
 * fetched from a one-shot local HTTP server into the cache and then served from it. A SQL CE
 * database file is created once and not recreated. Every name starts with the per-instance run
 * string, so repeated runs and separate tests never see each other's files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Media.Imaging;
using ELREBEX.Framework.Persistance;
using ELREBEX.Framework.Persistance.SqlCE;
using Xunit;

namespace ELREBEX.Framework.Tests
{
    public class PersistanceTests
    {
        // Isolated storage outlives the run, so each test works under names of its own.
        private readonly string run = "test-" + Guid.NewGuid().ToString("N");

        [Fact]
        public void FilesAreSavedReadRenamedAndDeleted()
        {
            // i * 7 wraps when cast to byte, so the data is a varied byte pattern; the a/b folders
            // do not exist beforehand, so the round trip shows SaveFile creates them.
            byte[] data = Enumerable.Range(0, 200000).Select(i => (byte)(i * 7)).ToArray();
            string file = run + "/a/b/data.bin";

            IsolatedStorageHelper.SaveFile(file, data);

            Assert.Equal(data, IsolatedStorageHelper.ReadBytesFromStorage(file));
            IsolatedStorageHelper.Rename(file, run + "/renamed.bin");
            Assert.False(IsolatedStorageHelper.FileExists(file));
            Assert.Equal(data, IsolatedStorageHelper.ReadBytesFromStorage(run + "/renamed.bin"));
            IsolatedStorageHelper.DeleteFile(run + "/renamed.bin");
            Assert.False(IsolatedStorageHelper.FileExists(run + "/renamed.bin"));

            // Disposing the writer closes the stream before the file is read back.
            using (var writer = new StreamWriter(IsolatedStorageHelper.CreateNewFileStream(run + ".txt")))
            {
                writer.Write("hello");
            }

            Assert.Equal("hello", IsolatedStorageHelper.ReadStringFromFile(run + ".txt"));
        }

        [Fact]
        public void SettingsAreAddedReplacedAndReadBack()
        {
            IsolatedStorageHelper.SaveApplicaitonSetting(run, "first");
            // The second save replaces the first under the same key, even though the type changes
            // from string to int.
            IsolatedStorageHelper.SaveApplicaitonSetting(run, 42);

            int value;
            IsolatedStorageHelper.ReadApplicaitonSetting(run, out value);
            Assert.Equal(42, value);
            string missing;
            // An absent key leaves the out value at null.
            IsolatedStorageHelper.ReadApplicaitonSetting(run + "-missing", out missing);
            Assert.Null(missing);
        }

        [Fact]
        public void WebImageIsDownloadedIntoTheCacheThenTakenFromIt()
        {
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg==");
            // Binding port 0 lets the system pick a free port; the probe is stopped so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var uri = new Uri("http://127.0.0.1:" + port + "/" + run + ".png");

            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                // Only one request is ever answered, so every later GetCacheImage call has to be
                // served from the cache.
                server.GetContextAsync().ContinueWith(request =>
                {
                    request.Result.Response.OutputStream.Write(png, 0, png.Length);
                    request.Result.Response.Close();
                });

                BitmapImage downloaded = IsolatedStorageHelper.GetCacheImage(uri);

                Stopwatch watch = Stopwatch.StartNew();
                // The bitmap fills in after the download, so the test polls its width for up to
                // ten seconds.
                while (downloaded.PixelWidth == 0 && watch.Elapsed < TimeSpan.FromSeconds(10))
                {
                    Thread.Sleep(20);
                }

                Assert.Equal(3, downloaded.PixelWidth);
                Assert.Equal(2, downloaded.PixelHeight);
            }

            // The cached copy sits under cache/ followed by host, port and path, byte for byte the
            // served PNG.
            string cacheFile = "cache/127.0.0.1:" + port + "/" + run + ".png";
            Assert.Equal(png, IsolatedStorageHelper.ReadBytesFromStorage(cacheFile));
            Assert.Equal(3, IsolatedStorageHelper.GetCacheImage(uri).PixelWidth);
            // Both images let go of the cached file, so a later save of it succeeds.
            IsolatedStorageHelper.SaveFile(cacheFile, png);
            // An https address is cached under the same name as its http one.
            Assert.Equal(3, IsolatedStorageHelper.GetCacheImage("https://127.0.0.1:" + port + "/" + run + ".png").PixelWidth);
        }

        [Fact]
        public void DatabaseIsCreatedOnceAndNeverRecreated()
        {
            string file = run + ".sdf";

            new BaseDataContext("Data Source=isostore:/" + file);

            Assert.True(IsolatedStorageHelper.FileExists(file));
            IsolatedStorageHelper.SaveFile(file, new byte[] { 1, 2, 3 });
            // Without the Data Source prefix and with the file already present, the constructor
            // leaves the three overwritten bytes alone.
            new BaseDataContext("isostore:/" + file);
            Assert.Equal(new byte[] { 1, 2, 3 }, IsolatedStorageHelper.ReadBytesFromStorage(file));
        }
    }
}
