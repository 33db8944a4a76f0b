/*
 * Handles zip and deflate data held in byte arrays, using the Xceed library for zip archives and
 * the framework DeflateStream for raw deflate files. The zip methods wrap the source bytes in a
 * MemoryStream, open it as an archive and copy each wanted entry through a 10,000-byte buffer into
 * a second MemoryStream. The unzip overloads lead to two workers: one returns a single entry
 * picked by name pattern, the other returns every entry with its name. Each worker sets the three
 * library license keys before opening an archive. ZipFile does the reverse and builds a one-entry
 * archive from a byte array.
 */
using System.Collections.Generic;
using System.IO;
using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Zip;

namespace CallaVik.common
{
    /// <summary>
    /// One unzipped entry: its name inside the archive and its bytes.
    /// </summary>
    public class CompressionFileDetail
    {
        public string Filename { get; set; }
        public byte[] FileData { get; set; }
    }

    public class Compression
    {
        /// <summary>
        /// Inflates raw deflate data, with no zip or gzip header, from one file into another in 100
        /// KB chunks until Read returns 0. FileMode.Create overwrites an existing destination.
        /// </summary>
        public static void DecompressFile(string sourceFilename, string destinationFilename)
        {
            using (var writer = new FileStream(destinationFilename, FileMode.Create, FileAccess.Write))
            {
                using (var reader = new FileStream(sourceFilename, FileMode.Open, FileAccess.Read))
                {
                    using (var mydecompress = new System.IO.Compression.DeflateStream(reader, System.IO.Compression.CompressionMode.Decompress))
                    {
                        byte[] buffer = new byte[102400];
                        int len = mydecompress.Read(buffer, 0, buffer.Length);
                        while (len > 0)
                        {
                            writer.Write(buffer, 0, len);
                            len = mydecompress.Read(buffer, 0, buffer.Length);
                        }
                        mydecompress.Close();
                    }

                    reader.Close();
                }

                writer.Close();
            }
        }

        /// <summary>
        /// Unzip the first file in a zip file.
        /// </summary>
        public static bool UnzipFirstFile(byte[] sourceZip, out byte[] destinationFile, out string destinationFilename)
        {
            return UnzipFirstFile(sourceZip, "", out destinationFile, out destinationFilename);
        }

        /// <summary>
        /// Unzip only the specific file we want.
        /// </summary>
        public static bool UnzipFile(byte[] sourceZip, string fileToUnzip, out byte[] destinationFile, out string destinationFilename)
        {
            return UnzipFile(sourceZip, fileToUnzip, "", out destinationFile, out destinationFilename);
        }

        /// <summary>
        /// Same as UnzipFirstFile with a password.
        /// </summary>
        public static bool UnzipFirstFile(byte[] sourceZip, string password, out byte[] destinationFile, out string destinationFilename)
        {
            return UnzipFile(sourceZip, "", password, out destinationFile, out destinationFilename);
        }

        /// <summary>
        /// Unzip only the specific file we want, with/without a password.
        /// </summary>
        public static bool UnzipFile(byte[] sourceZip, string fileToUnzip, string password, out byte[] destinationFile, out string destinationFilename)
        {
            // The keys are set on every call, before any archive object is built.
            Xceed.Compression.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>"; // Xceed.Compression.dll
            Xceed.FileSystem.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>"; // Xceed.FileSystem.dll
            Xceed.Zip.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>"; // Xceed.Zip.dll

            var success = false;
            // The outputs start as an empty string and an empty array, so a caller gets these, not
            // null, whenever false is returned.
            destinationFilename = "";
            destinationFile = new byte[]{};
			
            // Null or empty input returns false without touching the library.
            if (sourceZip != null && sourceZip.Length > 0)
            {
                var buffer = new byte[10000];
                using (var myStream = new MemoryStream(sourceZip, 0, sourceZip.Length))
                using (var destStream = new MemoryStream(sourceZip.Length * 2))
				{                   
				    var zipFile = new StreamFile(myStream);
                    var archive = new ZipArchive(zipFile);
                    archive.DefaultDecryptionPassword = password;
                    // A null or empty name becomes the pattern "*.*", which is how the first-file
                    // overloads select the first entry. A given name is matched as a pattern too,
                    // and only the first match is read.
                    var fileList = archive.GetFiles(true, string.IsNullOrEmpty(fileToUnzip) ? "*.*" : fileToUnzip);

                    if (fileList.Length > 0)
                    {
                        destinationFilename = fileList[0].FullName;
                        using(var outStream = fileList[0].OpenRead())
                        {
                            var len = outStream.Read(buffer, 0, buffer.Length);
                            while (len > 0)
                            {
                                destStream.Write(buffer, 0, len);
                                len = outStream.Read(buffer, 0, buffer.Length);
                            }

                            outStream.Close();
                        }

                        destinationFile = destStream.ToArray();
                        success = true; //Works! :D
                    }
                }
            }

            return success;
        }
		
		/// <summary>
		/// Reads the whole file into memory and unzips every entry with no password.
		/// </summary>
		public static List<CompressionFileDetail> UnzipFile(string filename)
		{
			var rawbytes = File.ReadAllBytes(filename);
			return UnzipFile(rawbytes);
		}

        public static List<CompressionFileDetail> UnzipFile(byte[] sourceZip)
        {
            return UnzipFile(sourceZip, "");
        }

		/// <summary>
		/// Returns one CompressionFileDetail per entry, in the order GetFiles lists them. Null or
		/// empty input gives an empty list, never null.
		/// </summary>
		public static List<CompressionFileDetail> UnzipFile(byte[] sourceZip, string password)
        {
            var fileList = new List<CompressionFileDetail>();
            Xceed.Compression.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>"; // Xceed.Compression.dll
            Xceed.FileSystem.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>"; // Xceed.FileSystem.dll
            Xceed.Zip.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>"; // Xceed.Zip.dll
			
            if (sourceZip != null && sourceZip.Length > 0)
            {
                var buffer = new byte[10000];

                using (var myStream = new MemoryStream(sourceZip, 0, sourceZip.Length))
                using (var destStream = new MemoryStream(sourceZip.Length * 2))
                {
                    var zipFile = new StreamFile(myStream);
					var archive = new ZipArchive(zipFile);
					archive.DefaultDecryptionPassword = password;
					var files = archive.GetFiles(true, "*.*");

                    foreach (var thisFile in files)
                    {
                        // One output stream is reused for all entries. Clearing it here stops each
                        // entry's bytes from being appended to the previous entry's.
                        destStream.SetLength(0);
                        var destDetail = new CompressionFileDetail { Filename = thisFile.FullName };
                        using (var outStream = thisFile.OpenRead())
                        {
							var len = outStream.Read(buffer, 0, buffer.Length);
                            while (len > 0)
                            {
                                destStream.Write(buffer, 0, len);
                                len = outStream.Read(buffer, 0, buffer.Length);
                            }

                            outStream.Close();
                        }

                        // ToArray copies the bytes, so clearing the stream for the next entry
                        // leaves this one unchanged.
                        destDetail.FileData = destStream.ToArray();
                        fileList.Add(destDetail);                 
                    }
                }
            }

            return fileList;
        }

        /// <summary>
        /// Builds an archive with one entry named filename whose contents are source. Null or empty
        /// source gives an empty array.
        /// </summary>
        public static byte[] ZipFile(string filename, byte[] source)
        {
            Xceed.Compression.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>"; // Xceed.Compression.dll
            Xceed.FileSystem.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>"; // Xceed.FileSystem.dll
            Xceed.Zip.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>"; // Xceed.Zip.dll

            var zippedData = new byte[] {};
            if (source != null && source.Length > 0)
            {
                using (var destStream = new MemoryStream(source.Length * 2))
                {
                    var zipFile = new StreamFile(destStream);
                    var archive = new ZipArchive(zipFile);
                    // Archive changes are batched until this block ends, and temporary work is
                    // kept in memory rather than on disk. For that reason destStream is read only
                    // after the block.
                    using (new AutoBatchUpdate(archive))
                    {
                        archive.TempFolder = new MemoryFolder();
                        var zipDestFile = archive.CreateFile(filename, true);
                        using (var zipFileWriter = zipDestFile.OpenWrite(true))
                        {
                            zipFileWriter.Write(source, 0, source.Length);
                            zipFileWriter.Close();
                        }
                    }

                    zippedData = destStream.ToArray();
                }
            }

            return zippedData;
        }

        public static byte[] ZipFile(string filename, string source)
        {
            // Encoding.Default is the machine's default code page, not UTF-8. Non-ASCII text can
            // therefore give different bytes on another machine, and the result differs from the
            // UTF-8 decoding used for service replies.
            return ZipFile(filename, System.Text.Encoding.Default.GetBytes(source));
        }

        /// <summary>
        /// Checks for the four-byte zip local file header signature. Arrays shorter than four bytes
        /// return false; a null array throws.
        /// </summary>
        public static bool IsZip(byte[] zipFile)
        {
            return zipFile.Length >= 4 && zipFile[0] == 0x50 && zipFile[1] == 0x4b && zipFile[2] == 0x03 &&
                   zipFile[3] == 0x04;
        }
    }
}
