/*
 * Exercises the code that reads blob content from the application server fixture, both through the
 * static CrsAppServiceWrapper getters and through GetDocuments, GetDocumentContent and
 * GetPathologyReports on an opened plugin. Blobs are registered on the server with Put, keyed by
 * patient, table, column and id. The matching rows go into the clinical database through the
 * database fixture. Each test then checks the text or bytes that come back. PutDocuments seeds one
 * document of each kind, which the two document tests share.
 */
using System;
using System.Linq;
using System.Text;
using CallaVik.common;
using Xunit;

namespace CallaVik.Tests
{
    [Collection("Database")]
    public class AppServerJobsTests
    {
        private static readonly DateTime MinDate = DatabaseFixture.MinDate;
        private readonly DatabaseFixture _db;
        private readonly AppServerFixture _server;

        public AppServerJobsTests(DatabaseFixture db, AppServerFixture server)
        {
            _db = db;
            _server = server;
            // Rewritten before any plugin is opened, so each test starts from an ini holding only
            // the fixture server's URL, with the patient and provider left empty.
            _db.WriteClientIni("", "", _server.Url);
            // The Compression helpers throw LicenseException while this flag is false, as
            // CompressionTests checks. PutDocuments zips its blobs through those helpers.
            Xceed.Zip.Licenser.Granted = true;
        }

        private static byte[] Text(string text) => Encoding.UTF8.GetBytes(text);

        [Fact]
        public void CrsAppServiceWrapperFetchesBlobs()
        {
            // The blob runs past two whole ChunkSize lengths, 500 bytes into a third. Its values
            // cycle through 0 to 250, so bytes at nearby offsets differ and a misplaced piece
            // would fail the comparison.
            var big = Enumerable.Range(0, 2 * AppServerFixture.ChunkSize + 500).Select(i => (byte)(i % 251)).ToArray();
            _server.Put(1, "CRS_PATIENT_DOCUMENT", "DOCUMENT_BLOB", 5, big);
            _server.Put(1, "CRS_REF_DOCUMENT", "DOCUMENT_BLOB", 6, Text("referral text"));
            // Stored as a zip of two entries, so the string getters must unzip it. The plain call
            // takes the first entry, and the overload with an entry name picks b.txt.
            _server.Put(1, "CRS_PATIENT_DOCUMENT", "DOCUMENT_BLOB", 7, CompressionTests.Zip(null, "a.txt", "first entry", "b.txt", "second entry"));
            _server.Put(1, "ATTACHMENT", "DATA", 8, Text("image text"));
            _server.Put(1, "CRS_EDOCUMENT", "DATA", 9, Text("edoc data"));
            _server.Put(1, "CRS_EDOCUMENT", "RESULT_DOCUMENT", 9, Text("edoc result"));
            var url = _server.Url;

            // The boolean selects the table. Id 5 exists only under CRS_PATIENT_DOCUMENT and is
            // read with false. Id 6 exists only under CRS_REF_DOCUMENT and is read with true. A
            // blob that is not a zip comes back byte for byte.
            Assert.Equal(big, CrsAppServiceWrapper.GetDocumentBlob(url, 1, false, 5));
            Assert.Equal("referral text", CrsAppServiceWrapper.GetBlobAsString(url, 1, true, 6));
            Assert.Equal("first entry", CrsAppServiceWrapper.GetBlobAsString(url, 1, false, 7));
            Assert.Equal("second entry", CrsAppServiceWrapper.GetBlobAsString(url, 1, "b.txt", false, 7));
            // The image getters read the ATTACHMENT DATA column. The e-document getters read
            // CRS_EDOCUMENT, and the Result variants take RESULT_DOCUMENT instead of DATA for the
            // same id 9.
            Assert.Equal("image text", CrsAppServiceWrapper.GetImageBlobAsString(url, 1, 8));
            Assert.Equal("edoc data", CrsAppServiceWrapper.GetEDocumentBlobAsString(url, 1, 9));
            Assert.Equal("edoc result", CrsAppServiceWrapper.GetEDocumentBlobAsStringResult(url, 1, 9));
            Assert.Equal(Text("image text"), CrsAppServiceWrapper.GetImageBlob(url, 1, 8));
            Assert.Equal(Text("edoc data"), CrsAppServiceWrapper.GetEDocumentBlob(url, 1, 9));
            Assert.Equal(Text("edoc result"), CrsAppServiceWrapper.GetEDocumentBlobResult(url, 1, 9));
            // No blob exists for id 99: the byte getters give null, while the string getters give
            // an empty string.
            Assert.Null(CrsAppServiceWrapper.GetImageBlob(url, 1, 99));
            Assert.Null(CrsAppServiceWrapper.GetDocumentBlob(url, 1, true, 99));
            Assert.Equal("", CrsAppServiceWrapper.GetEDocumentBlobAsString(url, 1, 99));
            Assert.Equal("", CrsAppServiceWrapper.GetBlobAsString(url, 1, false, 99));
        }

        /// <summary>
        /// The patient has document id of each kind, and id + 1 of each without content.
        /// </summary>
        private void PutDocuments(int patient, int id)
        {
            var saved = new DateTime(2024, 9, 1);
            // The document type is keyed by "R" plus the patient id, so each patient gets its own
            // type row, named Report; that name appears inside the listed document names.
            _db.Clinical("CRS_DOCUMENT_TYPE", new { DOCUMENT_TYPE = "R" + patient, DOCUMENT_NAME = "Report" });
            _db.Clinical("CRS_ENCOUNTER", new { ENCOUNTER_ID = patient, PATIENT_ID = patient, START_DATETIME = saved });
            // The image document id is the patient id, and the CRS_IMAGE2 rows below point at it
            // through IMAGE_DOC_ID.
            _db.Clinical("CRS_IMAGE_DOCUMENT", new { IMAGE_DOC_ID = patient, PATIENT_ID = patient, IMAGE_DESC = "Scan" });
            // Both id and id + 1 get a row in each of the five tables, but only id receives zipped
            // content on the server.
            foreach (var key in new[] { id, id + 1 })
            {
                _db.Clinical("CRS_PATIENT_DOCUMENT", new { DOCUMENT_ID = key, PATIENT_ID = patient, DOCUMENT_BLOB_TYPE = "pdf", DOCUMENT_TYPE = "R" + patient, SAVED_DATETIME = saved });
                _db.Clinical("CRS_REFERRAL", new { REFERRAL_ID = key, ENCOUNTER_ID = patient, SUBJECT = "Referral " + key, CLINICAL_NOTES = "Notes" });
                _db.Clinical("CRS_REF_DOCUMENT", new { REFERRAL_ID = key });
                _db.Clinical("CRS_IMAGE2", new { IMAGE_ID = key, IMAGE_DOC_ID = patient, SAVED_DATETIME = saved });
                _db.Clinical("CRS_EDOCUMENT", new { EDOC_ID = key, PATIENT_ID = patient, DOCUMENT_TYPE = 2, RESULT_TESTNAME = "Echo", SAVED_DATETIME = saved });
            }
            // The patient document, referral and image blobs are zips. The referral's entry sits
            // inside a folder, which shows up when the entry name is later added to document
            // names.
            _server.Put(patient, "CRS_PATIENT_DOCUMENT", "DOCUMENT_BLOB", id, Compression.ZipFile("letter.pdf", "patient document"));
            _server.Put(patient, "CRS_REF_DOCUMENT", "DOCUMENT_BLOB", id, Compression.ZipFile("folder/referral.pdf", "referral"));
            _server.Put(patient, "ATTACHMENT", "DATA", id, Compression.ZipFile("scan.jpg", "image"));
            // The e-document blob is an HL7 message whose OBX segment carries the content
            // Base64-encoded after the Base64 marker. The tests expect "e-document" back as the
            // data, so the content is taken from that field and decoded.
            _server.Put(patient, "CRS_EDOCUMENT", "DATA", id, Text("MSH|^~\\&|LAB\rOBX|1|ED|pdf^Report^Base64^" + Convert.ToBase64String(Text("e-document")) + "||||||F\r"));
            // The id + 1 image gets a plain-text blob that is not a zip.
            _server.Put(patient, "ATTACHMENT", "DATA", id + 1, Text("not a zip"));
        }

        [Fact]
        public void GetDocumentsLoadsTheContentOfEachKind()
        {
            PutDocuments(1401, 21);
            // Open(false) makes GetDocuments load content inline. The tests that use Open() find
            // DocumentData null until GetDocumentContent fills it.
            var plugin = _db.Open(false);

            var documents = plugin.GetDocuments("1401", MinDate);

            // PutDocuments made two rows of each kind, yet only the four id 21 documents come
            // back, one per kind in this order. The id 22 rows, which have no zip content, are
            // left out.
            Assert.Equal(new[] { "PATIENT_DOCUMENT", "REFERRAL_document", "IMAGE", "EDOCUMENT" }, documents.Select(d => d.Description));
            // In this inline path, the patient document and referral names carry no zip entry
            // name. The delayed path in the next test appends one.
            Assert.Equal(new[] { "116Report.pdf", "21Notes", "21Scanscan.jpg", "116Echo.pdf" }, documents.Select(d => d.DocumentName));
            // Encoding.Default turns the unzipped bytes back into the text that was put on the
            // server. The e-document gives its decoded Base64 payload.
            Assert.Equal(new[] { "patient document", "referral", "image", "e-document" }, documents.Select(d => Encoding.Default.GetString(d.DocumentData)));
            Assert.Equal("Referral 21", documents[1].Subject);
            plugin.Close();
        }

        [Fact]
        public void GetDocumentContentLoadsADelayedDocument()
        {
            PutDocuments(1402, 41);
            var plugin = _db.Open();
            // DocumentId is a serialized DocumentIdentificator. Decoding it keeps the id 41 rows
            // and drops the id 42 ones.
            var documents = plugin.GetDocuments("1402", MinDate).Where(d => GpxDocumentService.StringToObject(d.DocumentId) is DocumentIdentificator id && id.DocumentId == 41).ToList();

            // One document of each of the four kinds.
            Assert.Equal(4, documents.Count);
            foreach (var document in documents)
                Assert.Same(document, Assert.Single(plugin.GetDocumentContent(document)));

            Assert.Equal(new[] { "patient document", "referral", "image", "e-document" }, documents.Select(d => Encoding.Default.GetString(d.DocumentData)));
            // After loading, the patient document name ends in letter.pdf and the referral name in
            // referral.pdf with its folder removed; these are the zip entry names.
            Assert.Equal(new[] { "136Report.pdfletter.pdf", "41Notesreferral.pdf", "41Scanscan.jpg", "136Echo.pdf" }, documents.Select(d => d.DocumentName));
            // A null document gives null rather than an empty collection.
            Assert.Null(plugin.GetDocumentContent(null));
            plugin.Close();
        }

        [Fact]
        public void GetPathologyReportsTakesTheResultsAndTheBodyOfItsEDocument()
        {
            _db.Clinical("CRS_MEASURE_TYPE", new { MEASURE_TYPE_ID = 15, MEASURE_DESC = "Haemoglobin" });
            // Both e-documents are DOCUMENT_TYPE 1, and each has a CRS_REF_RESULT row pointing at
            // it through EDOC_ID.
            foreach (var edoc in new[] { 31, 32 })
            {
                _db.Clinical("CRS_REF_RESULT", new { PATIENT_ID = 1501, EDOC_ID = edoc, DESCRIPTION = "FBC " + edoc });
                _db.Clinical("CRS_EDOCUMENT", new { EDOC_ID = edoc, PATIENT_ID = 1501, DOCUMENT_TYPE = 1, RESULT_HEADER = "Header " + edoc });
            }
            // Only e-document 31 has a measure. Its padded value comes back trimmed as 140, named
            // from CRS_MEASURE_TYPE.
            _db.Clinical("CRS_ENC_SEGMENT_MEASURE", new { PATIENT_ID = 1501, EDOC_ID = 31, MEASURE_TYPE_ID = 15, MEASURE_VALUE = " 140 " });
            _server.Put(1501, "CRS_EDOCUMENT", "RESULT_DOCUMENT", 31, Text("<html><pre>Hb 140</pre></html>"));
            // This body holds only empty pre and font tags, in mixed case with a trailing space,
            // and it comes back as an empty ReportBody. Body 31 is kept unchanged, markup
            // included.
            _server.Put(1501, "CRS_EDOCUMENT", "RESULT_DOCUMENT", 32, Text("<HTML><pre width=\"200\"><font size=\"1\"></font></PRE> "));
            var plugin = _db.Open();

            var reports = plugin.GetPathologyReports("1501", MinDate).OrderBy(r => r.TestName).ToList();

            // ReportHead comes from RESULT_HEADER of the linked e-document.
            Assert.Equal(new[] { "Header 31", "Header 32" }, reports.Select(r => r.ReportHead));
            Assert.Equal(new[] { "<html><pre>Hb 140</pre></html>", "" }, reports.Select(r => r.ReportBody));
            var result = Assert.Single(reports[0].PathologyResults);
            Assert.Equal("Haemoglobin=140", result.Name.Value + "=" + result.Value);
            // With no measure row for e-document 32, its report has no results.
            Assert.Empty(reports[1].PathologyResults);
            plugin.Close();
        }
    }
}
