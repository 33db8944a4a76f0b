// Stand-in for Xceed's zip library (namespaces Xceed.FileSystem and Xceed.Zip): the members that
// CallaVik.common.Compression calls, with the zip work handed to SharpZipLib.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;

namespace Xceed.FileSystem
{
    /// <summary>
    /// A file whose data is a stream, such as a zip archive held in memory.
    /// </summary>
    public class StreamFile
    {
        public StreamFile(Stream stream)
        {
            Stream = stream;
        }

        internal Stream Stream { get; }
    }

    /// <summary>
    /// Temporary data kept in memory; this library never writes temporary files.
    /// </summary>
    public class MemoryFolder
    {
    }
}

namespace Xceed.Zip
{
    using Xceed.FileSystem;

    public class ZipArchive
    {
        private readonly Stream _stream;
        private readonly Dictionary<string, byte[]> _created = new Dictionary<string, byte[]>();
        private int _batchDepth;

        public ZipArchive(StreamFile zipFile)
        {
            if (!Licenser.Granted)
                throw new LicenseException(typeof(ZipArchive), this, "The zip library is not licensed.");
            _stream = zipFile.Stream;
        }

        public string DefaultDecryptionPassword { get; set; }

        public MemoryFolder TempFolder { get; set; }

        /// <summary>
        /// The files whose name matches the mask (* and ?, case ignored; *.* matches every name),
        /// in the archive's order; recursive takes files in folders too.
        /// </summary>
        public ZippedFile[] GetFiles(bool recursive, string mask)
        {
            var pattern = new Regex("^" + Regex.Escape(mask == "*.*" ? "*" : mask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
                                    RegexOptions.IgnoreCase);
            var zip = new ZipFile(_stream, true);
            if (!string.IsNullOrEmpty(DefaultDecryptionPassword))
                zip.Password = DefaultDecryptionPassword;
            var files = new List<ZippedFile>();
            foreach (ZipEntry entry in zip)
            {
                if (entry.IsFile && (recursive || !entry.Name.Contains("/")) && pattern.IsMatch(Path.GetFileName(entry.Name)))
                    files.Add(new ZippedFile(this, entry.Name, () => zip.GetInputStream(entry)));
            }
            return files.ToArray();
        }

        public ZippedFile CreateFile(string name, bool overwrite)
        {
            return new ZippedFile(this, name, null);
        }

        internal void BeginUpdate()
        {
            _batchDepth++;
        }

        internal void EndUpdate()
        {
            if (--_batchDepth == 0)
                Commit();
        }

        internal void Store(string name, byte[] data)
        {
            _created[name] = data;
            if (_batchDepth == 0)
                Commit();
        }

        /// <summary>
        /// Writes the archive anew with the files created in it.
        /// </summary>
        private void Commit()
        {
            _stream.SetLength(0);
            using (var zip = new ZipOutputStream(_stream) { IsStreamOwner = false })
            {
                foreach (var file in _created)
                {
                    zip.PutNextEntry(new ZipEntry(file.Key));
                    zip.Write(file.Value, 0, file.Value.Length);
                    zip.CloseEntry();
                }
            }
        }
    }

    public class ZippedFile
    {
        private readonly ZipArchive _archive;
        private readonly Func<Stream> _openRead;

        internal ZippedFile(ZipArchive archive, string fullName, Func<Stream> openRead)
        {
            _archive = archive;
            _openRead = openRead;
            FullName = fullName;
        }

        /// <summary>
        /// The name within the archive, folders included.
        /// </summary>
        public string FullName { get; }

        public Stream OpenRead()
        {
            return _openRead();
        }

        /// <summary>
        /// What is written goes into the archive when the stream is closed.
        /// </summary>
        public Stream OpenWrite(bool overwrite)
        {
            return new EntryWriter(_archive, FullName);
        }

        private class EntryWriter : MemoryStream
        {
            private readonly ZipArchive _archive;
            private readonly string _name;
            private bool _stored;

            public EntryWriter(ZipArchive archive, string name)
            {
                _archive = archive;
                _name = name;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && !_stored)
                {
                    _stored = true;
                    _archive.Store(_name, ToArray());
                }
                base.Dispose(disposing);
            }
        }
    }

    /// <summary>
    /// Defers writing the archive until it is disposed.
    /// </summary>
    public class AutoBatchUpdate : IDisposable
    {
        private readonly ZipArchive _archive;

        public AutoBatchUpdate(ZipArchive archive)
        {
            _archive = archive;
            _archive.BeginUpdate();
        }

        public void Dispose()
        {
            _archive.EndUpdate();
        }
    }
}
