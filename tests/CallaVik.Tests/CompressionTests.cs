/*
 * Checks the Compression helpers against zips built directly with SharpZipLib by the Zip helper.
 * The tests cover round trips, picking an entry by name or wildcard mask, extraction of a whole
 * file, passwords, the zip signature check, raw deflate inflation and empty input. The zipping and
 * unzipping helpers need the static Xceed licence flag granted: the constructor sets it, and
 * LicenceCheckStaysInForce clears it for a moment. Test parallelization is turned off for the
 * whole assembly, so no other test runs while the flag is false. AppServerJobsTests also uses Zip.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using CallaVik.common;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CallaVik.Tests
{
    public class CompressionTests
    {
        public CompressionTests()
        {
            Xceed.Zip.Licenser.Granted = true;
        }

        /// <summary>
        /// A zip made by SharpZipLib directly, entries as name/text pairs.
        /// </summary>
        internal static byte[] Zip(string password, params string[] entries)
        {
            using (var stream = new MemoryStream())
            {
                // A null password leaves entries unencrypted; a non-null one encrypts each entry
                // with it.
                using (var zip = new ZipOutputStream(stream) { Password = password })
                {
                    // entries holds name, text, name, text and so on, so it must come in pairs.
                    // Each pair becomes one entry with UTF-8 content.
                    for (var i = 0; i < entries.Length; i += 2)
                    {
                        zip.PutNextEntry(new ZipEntry(entries[i]));
                        var data = Encoding.UTF8.GetBytes(entries[i + 1]);
                        zip.Write(data, 0, data.Length);
                    }
                }
                // Read only after the zip stream's using block ends, because disposing it writes
                // the central directory. MemoryStream.ToArray still works on the closed stream.
                return stream.ToArray();
            }
        }

        [Fact]
        public void ZipFileThenUnzipFirstFileGivesBackBytesAndName()
        {
            var zipped = Compression.ZipFile("report.txt", "hello zip");

            // The data produced by ZipFile is recognised as a zip and yields both the entry name
            // and its content.
            Assert.True(Compression.IsZip(zipped));
            Assert.True(Compression.UnzipFirstFile(zipped, out var data, out var name));
            Assert.Equal("report.txt", name);
            Assert.Equal("hello zip", Encoding.Default.GetString(data));
        }

        [Fact]
        public void UnzipFileTakesTheEntryMatchingANameOrMask()
        {
            var zipped = Zip(null, "a.txt", "first", "b.pdf", "second", "c.txt", "third");

            // An exact name picks c.txt from among three entries.
            Assert.True(Compression.UnzipFile(zipped, "c.txt", out var data, out var name));
            Assert.Equal("c.txt", name);
            Assert.Equal("third", Encoding.UTF8.GetString(data));

            // The mask is matched without regard to case, so *.PDF finds b.pdf.
            Assert.True(Compression.UnzipFile(zipped, "*.PDF", out data, out name));
            Assert.Equal("b.pdf", name);
            Assert.Equal("second", Encoding.UTF8.GetString(data));

            // When nothing matches, the outputs are an empty name and an empty array rather than
            // null.
            Assert.False(Compression.UnzipFile(zipped, "*.doc", out data, out name));
            Assert.Equal("", name);
            Assert.Empty(data);
        }

        [Fact]
        public void UnzipFileGivesEveryEntryOfAZipFileInFolders()
        {
            var zipped = Zip(null, "top.txt", "one", "folder/inner.txt", "two");

            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, zipped);
            // This overload takes a file path and returns every entry in archive order, keeping
            // the folder path in Filename.
            var files = Compression.UnzipFile(path);

            Assert.Equal(new[] { "top.txt", "folder/inner.txt" }, files.Select(f => f.Filename));
            Assert.Equal(new[] { "one", "two" }, files.Select(f => Encoding.UTF8.GetString(f.FileData)));
        }

        [Fact]
        public void PasswordProtectedEntryComesOutWithItsPassword()
        {
            var zipped = Zip("secret", "locked.txt", "hidden text");

            // The password overloads decrypt the entry. Both UnzipFirstFile and UnzipFile give
            // back the same text.
            Assert.True(Compression.UnzipFirstFile(zipped, "secret", out var data, out var name));
            Assert.Equal("locked.txt", name);
            Assert.Equal("hidden text", Encoding.UTF8.GetString(data));
            Assert.Equal("hidden text", Encoding.UTF8.GetString(Compression.UnzipFile(zipped, "secret")[0].FileData));
        }

        [Fact]
        public void IsZipChecksTheSignature()
        {
            // The check needs all four bytes of a zip local file header, "PK" followed by 3 and 4.
            // Three of them, or a PDF header, are rejected.
            Assert.True(Compression.IsZip(new byte[] { 0x50, 0x4b, 0x03, 0x04 }));
            Assert.False(Compression.IsZip(new byte[] { 0x50, 0x4b, 0x03 }));
            Assert.False(Compression.IsZip(Encoding.ASCII.GetBytes("%PDF-1.4")));
        }

        [Fact]
        public void DecompressFileInflatesRawDeflate()
        {
            var source = Path.GetTempFileName();
            var destination = Path.GetTempFileName();
            // DeflateStream writes raw deflate with no zlib or gzip header, the format
            // DecompressFile is expected to read.
            using (var file = File.Create(source))
            using (var deflate = new System.IO.Compression.DeflateStream(file, System.IO.Compression.CompressionMode.Compress))
            {
                // 300000 repeated characters compress to a small file but inflate to a long
                // output. The distinct "end" tail checks that the final bytes reach the
                // destination.
                var data = Encoding.UTF8.GetBytes(new string('x', 300000) + "end");
                deflate.Write(data, 0, data.Length);
            }

            Compression.DecompressFile(source, destination);

            Assert.Equal(new string('x', 300000) + "end", File.ReadAllText(destination));
        }

        [Fact]
        public void EmptyInputGivesFalseAndEmptyOutputs()
        {
            // Empty or null input gives false with an empty name and empty data, and an empty
            // entry list. Zipping zero bytes gives an empty array rather than an empty zip.
            Assert.False(Compression.UnzipFirstFile(new byte[0], out var data, out var name));
            Assert.Equal("", name);
            Assert.Empty(data);
            Assert.False(Compression.UnzipFile(null, "a.txt", out data, out name));
            Assert.Empty(Compression.UnzipFile(new byte[0]));
            Assert.Empty(Compression.ZipFile("a.txt", new byte[0]));
        }

        [Fact]
        public void LicenceCheckStaysInForce()
        {
            // The finally block restores the flag, so the tests that follow, which run one at a
            // time, still find it granted.
            Xceed.Zip.Licenser.Granted = false;
            try
            {
                Assert.Throws<LicenseException>(() => Compression.ZipFile("a.txt", "data"));
                Assert.Throws<LicenseException>(() => Compression.UnzipFile(Zip(null, "a.txt", "data")));
            }
            finally
            {
                Xceed.Zip.Licenser.Granted = true;
            }
        }
    }
}
