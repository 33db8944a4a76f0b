/*
 * Reads a patient's documents from four clinical tables and turns each row into a GpxDocument.
 * Each document's DocumentId is a Base64 BinaryFormatter serialization of a DocumentIdentificator
 * that holds the patient id, the row id and the kind. When DelayedLoading is false, each reader
 * fetches the blob from the service at url straight away and drops any row whose content comes
 * back null or empty. When DelayedLoading is true, rows come back without content, and
 * GetDocumentContent later decodes the DocumentId to fetch one document's blob. The document-type
 * lookup is loaded first because the patient-document reader needs it to build names.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using CallaVik.common;
using Ers.Util;
using Gpx;

namespace CallaVik
{
    public static class GpxDocumentService
    {
        /// <summary>
        /// Every reader compares against this value by equality. A minEnteredDate exactly equal to
        /// it adds no date filter. Any other value adds a "&gt;=" condition on that table's date
        /// column, formatted with DatabaseAccess.DateTimeFormat.
        /// </summary>
        private static DateTime MIN_DATE = new DateTime(1900, 1, 1);

        /// <summary>
        /// Runs the four readers one after another and concatenates their results in this order:
        /// patient documents, referrals, images, e-documents. An exception in any reader ends the
        /// whole call with nothing returned.
        /// </summary>
        public static List<GpxDocument> GetDocuments(string url, bool DelayedLoading, DatabaseAccess dataAccess, int patientId, 
            DateTime minEnteredDate, Dictionary<string, string> doctors)
        {
            Logger.LogInfo("GetDocuments start");
            List<GpxDocument> documents = new List<GpxDocument>();
            // The lookup is keyed by trimmed DOCUMENT_TYPE text. It is passed only to the
            // patient-document reader, which uses it to turn a type code into a display name.
            Dictionary<string, DocumentType> documentTypes = GetDocumentTypes(dataAccess);
            List<GpxDocument> patientDocuments = GetPatientDocuments(url, DelayedLoading, dataAccess, patientId, minEnteredDate,
                documentTypes, doctors);
            List<GpxDocument> refDocuments = GetRefDocuments(url, DelayedLoading, dataAccess, patientId, minEnteredDate, doctors);
            List<GpxDocument> imageDocuments = GetImages(url, DelayedLoading, dataAccess, patientId, minEnteredDate, doctors);
            List<GpxDocument> edocuments = GetEdocuments(url, DelayedLoading, dataAccess, patientId, minEnteredDate, doctors);
            documents.AddRange(patientDocuments);
            documents.AddRange(refDocuments);
            documents.AddRange(imageDocuments);
            documents.AddRange(edocuments);
            Logger.LogInfo("GetDocuments end");
            return documents;
        }

        /// <summary>
        /// Loads every CRS_DOCUMENT_TYPE row into a dictionary keyed by trimmed DOCUMENT_TYPE.
        /// Dictionary.Add is used, so two rows whose trimmed type values are equal raise
        /// ArgumentException and abort the load.
        /// </summary>
        private static Dictionary<string, DocumentType> GetDocumentTypes(DatabaseAccess dataAccess)
        {
            Dictionary<string, DocumentType> documentTypes = new Dictionary<string, DocumentType>();
            string sql = "select * from CRS_DOCUMENT_TYPE";
            dataAccess.ClinicalExecSql(sql);
            using (DbCommand cmd = dataAccess.getClinicalCommand(sql))
            using (DbDataReader result = cmd.ExecuteReader())
                while (result.Read())
                {
                    var documentType = new DocumentType();
                    // DOCUMENT_CODE and DOCUMENT_NAME are both trimmed, but only DocumentName is
                    // read later, through GetDocumentName.
                    documentType.DocumentCode = (result.GetString(result.GetOrdinal("DOCUMENT_CODE")) ?? "").Trim();                    
                    documentType.DocumentName = (result.GetString(result.GetOrdinal("DOCUMENT_NAME")) ?? "").Trim();
                    var docType = (result.GetString(result.GetOrdinal("DOCUMENT_TYPE")) ?? "").Trim();
                    documentTypes.Add(docType, documentType);
                }

            return documentTypes;
        }

        /// <summary>
        /// Reads CRS_EDOCUMENT rows for the patient, optionally filtered by SAVED_DATETIME. The
        /// numeric DOCUMENT_TYPE is converted to AttachmenType, which decides in
        /// GetEDocumentContent how the content is extracted.
        /// </summary>
        private static List<GpxDocument> GetEdocuments(string url, bool DelayedLoading, DatabaseAccess dataAccess, int patientId, 
            DateTime minEnteredDate, Dictionary<string, string> doctors)
        {
            List<GpxDocument> documents = new List<GpxDocument>();
            string sql = $@"
                        SELECT ED.EDOC_ID, ED.SAVED_DATETIME, ED.DOCTOR_CODE, 
                        ED.DOCUMENT_TYPE, ED.DOCUMENT_SUB_TYPE, ED.RESULT_TESTNAME
                        FROM CRS_EDOCUMENT ED                        
                        WHERE ED.PATIENT_ID = {patientId}                        
                    ";
            sql += minEnteredDate == MIN_DATE ? "" : $" AND (ED.SAVED_DATETIME >='{minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)}') ";
            dataAccess.ClinicalExecSql(sql);
            using (DbCommand cmd = dataAccess.getClinicalCommand(sql))
            using (DbDataReader result = cmd.ExecuteReader())
                while (result.Read())
                {
                    

                    DocumentIdentificator documentIdentificator = new DocumentIdentificator();

                    int documentType = result.GetInt32(result.GetOrdinal("DOCUMENT_TYPE"));
                    // Rows of type 1 are dropped before any document is built or any content is
                    // fetched.
                    if (documentType == 1)
                    {
                        continue;
                    }

                    int documentId = result.GetInt32(result.GetOrdinal("EDOC_ID"));

                    GpxDocument gpxDocument = new GpxDocument();
                    // Description must be set before GetEDocumentContent runs, because that method
                    // returns without data when Description is empty.
                    gpxDocument.Description = DocumentKind.Edoc;
                    documentIdentificator.DocumentId = documentId;
                    documentIdentificator.PatientId = patientId;
                    documentIdentificator.AttachmenType = Utils.NumToEnum<AttachmenType>(documentType);
                    documentIdentificator.DocumentKind = DocumentKind.Edoc;
                    gpxDocument.DocumentId = ObjectToString(documentIdentificator);
                    gpxDocument.Author = Utils.GetTreatingDoctorNameByCode(doctors, result.GetString(result.GetOrdinal("DOCTOR_CODE")) ?? "");
                    gpxDocument.Subject = (result.GetString(result.GetOrdinal("RESULT_TESTNAME")) ?? "").Trim();
                    // The integer addition happens before the string concatenation. For example,
                    // EDOC_ID 10 with subject "Lipids" gives "105Lipids". GetEDocumentContent
                    // later appends "." plus the extension.
                    gpxDocument.DocumentName = (documentId + 95) + gpxDocument.Subject;

                    Logger.LogInfo("RenmeRa: GetEdocuments LAZYLOADING(" + DelayedLoading + ")");
                    // In eager mode, content is fetched now and rows that yield no bytes are
                    // skipped. In delayed mode the row is kept with no data.
                    if (!DelayedLoading)
                    {
                        GetEDocumentContent(gpxDocument, url, documentIdentificator);

                        if (gpxDocument.DocumentData == null || gpxDocument.DocumentData.Length == 0)
                        {
                            continue;
                        }
                    }

                    // DocumentDate keeps GpxDocument's default value when the column is null.
                    int documentDateOrdinal = result.GetOrdinal("SAVED_DATETIME");
                    if (!result.IsDBNull(documentDateOrdinal))
                    {
                        gpxDocument.DocumentDate = result.GetDateTime(documentDateOrdinal);
                    }

                    Logger.LogInfo("gpxDocument.DocumentId:" + documentIdentificator.DocumentId);
                    Logger.LogInfo("gpxDocument.Author:" + gpxDocument.Author);
                    Logger.LogInfo("gpxDocument.Subject:" + gpxDocument.Subject);
                    Logger.LogInfo("gpxDocument.DocumentName:" + gpxDocument.DocumentName);
                    Logger.LogInfo("gpxDocument.DocumentDesc:" + gpxDocument.Description);
                    Logger.LogInfo("gpxDocument.DocumentDate:" + gpxDocument.DocumentDate);
                    documents.Add(gpxDocument);
                }

            return documents;
        }

        /// <summary>
        /// Decodes the Base64 text found between the first "^Base64^" and the following "||||||F"
        /// in the message. With no match, Groups[1] is empty and the result is an empty array,
        /// which callers treat as no content. Malformed Base64 throws FormatException.
        /// </summary>
        private static byte[] AttachmentContent(string message)
        {
            var regexObj = new Regex(@"\^Base64\^(.*?)\|\|\|\|\|\|F"); // first occurrence is used
            Match matchResult = regexObj.Match(message);
            return Convert.FromBase64String(matchResult.Groups[1].ToString());
        }

        /// <summary>
        /// Returns the text between the first "|ED|" and the next "^". For example,
        /// "...|ED|PDF^..." gives "PDF". With no match the result is an empty string.
        /// </summary>
        private static string AttachmentExtension(string message)
        {
            var regexObj = new Regex(@"\|ED\|(.*?)\^"); // first occurrence is used
            Match matchResult = regexObj.Match(message);
            return matchResult.Groups[1].ToString();
        }

        /// <summary>
        /// Joins CRS_IMAGE_DOCUMENT, which supplies the doctor, description and patient, to
        /// CRS_IMAGE2, which supplies the image id and saved time. An image document with several
        /// CRS_IMAGE2 rows therefore yields one GpxDocument per image, each identified by IMAGE_ID.
        /// </summary>
        private static List<GpxDocument> GetImages(string url, bool DelayedLoading, DatabaseAccess dataAccess, int patientId, 
            DateTime minEnteredDate, Dictionary<string, string> doctors)
        {
            List<GpxDocument> documents = new List<GpxDocument>();
            string sql = $@"
                        SELECT I.IMAGE_ID, I.SAVED_DATETIME, ID.DOCTOR_CODE,
                        ID.IMAGE_DESC
                        FROM CRS_IMAGE_DOCUMENT ID, CRS_IMAGE2 I
                        WHERE ID.IMAGE_DOC_ID = I.IMAGE_DOC_ID
                        AND ID.PATIENT_ID = {patientId}                       
                    ";
            sql += minEnteredDate == MIN_DATE ? "" : $" AND (I.SAVED_DATETIME >='{minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)}') ";
            dataAccess.ClinicalExecSql(sql);
            using (DbCommand cmd = dataAccess.getClinicalCommand(sql))
            using (DbDataReader result = cmd.ExecuteReader())
                while (result.Read())
                {
                    GpxDocument gpxDocument = new GpxDocument();
                    int documentId = result.GetInt32(result.GetOrdinal("IMAGE_ID"));
                    DocumentIdentificator documentIdentificator = new DocumentIdentificator();
                    documentIdentificator.DocumentId = documentId;
                    documentIdentificator.PatientId = patientId;
                    documentIdentificator.DocumentKind = DocumentKind.Image;
                    gpxDocument.DocumentId = ObjectToString(documentIdentificator);
                    gpxDocument.Author = Utils.GetTreatingDoctorNameByCode(doctors, result.GetString(result.GetOrdinal("DOCTOR_CODE")) ?? "");
                    gpxDocument.Subject = (result.GetString(result.GetOrdinal("IMAGE_DESC")) ?? "").Trim();
                    // Unlike e-documents and patient documents, the id is used as is. For example,
                    // IMAGE_ID 42 with "Wound" gives "42Wound".
                    gpxDocument.DocumentName = documentId + gpxDocument.Subject;
                    gpxDocument.Description = DocumentKind.Image;

                    Logger.LogInfo("RenmeRa: GetEdocuments GetImages(" + DelayedLoading + ")");
                    if (!DelayedLoading)
                    {
                        GetImageDocumentContent(gpxDocument, url, documentIdentificator);
                        if (gpxDocument.DocumentData == null || gpxDocument.DocumentData.Length == 0)
                        {
                            continue;
                        }
                    }

                    int documentDateOrdinal = result.GetOrdinal("SAVED_DATETIME");
                    if (!result.IsDBNull(documentDateOrdinal))
                    {
                        gpxDocument.DocumentDate = result.GetDateTime(documentDateOrdinal);
                    }

                    documents.Add(gpxDocument);
                }

            return documents;
        }

        /// <summary>
        /// Reads referrals joined to their encounter and to CRS_REF_DOCUMENT. Referrals with
        /// DEL_DATETIME set are excluded, and the date filter applies to the encounter's
        /// START_DATETIME. A referral with several CRS_REF_DOCUMENT rows appears once per row, each
        /// with the same REFERRAL_ID.
        /// </summary>
        private static List<GpxDocument> GetRefDocuments(string url, bool DelayedLoading, DatabaseAccess dataAccess, int patientId, 
            DateTime minEnteredDate, Dictionary<string, string> doctors)
        {
            List<GpxDocument> documents = new List<GpxDocument>();
            string sql = $@"
                        select ENC.PATIENT_ID, REF.REFERRAL_ID, ENC.START_DATETIME,
                        ENC.DOCTOR_CODE, REF.SUBJECT, REF.ADDRESSBOOK_NAME, REF.CLINICAL_NOTES,
                        REF.ESEND_FILENAME
                        from CRS_REFERRAL REF, CRS_REF_DOCUMENT REF_DOC,
                        CRS_ENCOUNTER ENC
                        where REF.REFERRAL_ID=REF_DOC.REFERRAL_ID
                        AND ENC.ENCOUNTER_ID=REF.ENCOUNTER_ID
                        AND REF.DEL_DATETIME IS NULL
                        AND ENC.PATIENT_ID = {patientId}                        
                    ";
            sql += minEnteredDate == MIN_DATE ? "" : $" AND (ENC.START_DATETIME >='{minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)}') ";
            dataAccess.ClinicalExecSql(sql);
            using (DbCommand cmd = dataAccess.getClinicalCommand(sql))
            using (DbDataReader result = cmd.ExecuteReader())
                while (result.Read())
                {
                    GpxDocument gpxDocument = new GpxDocument();
                    int documentId = result.GetInt32(result.GetOrdinal("REFERRAL_ID"));
                    DocumentIdentificator documentIdentificator = new DocumentIdentificator();
                    documentIdentificator.DocumentId = documentId;
                    documentIdentificator.PatientId = patientId;
                    documentIdentificator.DocumentKind = DocumentKind.RefDocument;
                    gpxDocument.DocumentId = ObjectToString(documentIdentificator);
                    gpxDocument.Author = Utils.GetTreatingDoctorNameByCode(doctors, result.GetString(result.GetOrdinal("DOCTOR_CODE")) ?? "");
                    // Subject holds CLINICAL_NOTES for now so that the name built below uses it.
                    // It is replaced by the SUBJECT column afterwards.
                    gpxDocument.Subject = (result.GetString(result.GetOrdinal("CLINICAL_NOTES")) ?? "").Trim();
                    gpxDocument.Description = DocumentKind.RefDocument;

                    Logger.LogInfo("RenmeRa: GetRefDocuments GetImages(" + DelayedLoading + ")");
                    if (!DelayedLoading)
                    {
                        GetReferralDocumentContent(gpxDocument, url, documentIdentificator);
                        if (gpxDocument.DocumentData == null || gpxDocument.DocumentData.Length == 0)
                        {
                            continue;
                        }
                    }

                    // This is set after the content fetch, so it replaces any file name that
                    // GetUnzippedContent appended. For example, REFERRAL_ID 8 with notes "Chest
                    // pain" gives "8Chest pain".
                    gpxDocument.DocumentName = documentId + gpxDocument.Subject;
                    int documentDateOrdinal = result.GetOrdinal("START_DATETIME");
                    if (!result.IsDBNull(documentDateOrdinal))
                    {
                        gpxDocument.DocumentDate = result.GetDateTime(documentDateOrdinal);
                    }

                    // Recipients comes from ADDRESSBOOK_NAME, and Subject now switches from the
                    // clinical notes to the referral's SUBJECT column.
                    gpxDocument.Recipients = (result.GetString(result.GetOrdinal("ADDRESSBOOK_NAME")) ?? "").Trim();
                    gpxDocument.Subject = (result.GetString(result.GetOrdinal("SUBJECT")) ?? "").Trim();
                    if (gpxDocument.DocumentName.Trim() == "")
                    {
                        gpxDocument.DocumentName = gpxDocument.Subject;
                    }

                    documents.Add(gpxDocument);
                }

            return documents;
        }

        /// <summary>
        /// DocumentData is assigned only inside this branch, when data is non-empty and
        /// Compression.IsZip accepts it. Any other data leaves the document unchanged, so a
        /// document with no prior DocumentData is skipped by eager callers. If UnzipFile returns
        /// false, the original zipped bytes are stored, and the name still gets the file-name part
        /// of whatever documentName it reported.
        /// </summary>
        private static void GetUnzippedContent(byte[] data, GpxDocument gpxDocument)
        {
            if (data != null && data.Length > 0 && Compression.IsZip(data))
            {
                byte[] unzippedData;
                string documentName;
                data = Compression.UnzipFile(data, "", out unzippedData, out documentName)? unzippedData : data;                
                gpxDocument.DocumentName = gpxDocument.DocumentName + (Path.GetFileName(documentName));
                gpxDocument.DocumentData = data;
            }
        }

        /// <summary>
        /// Reads patient documents whose DEL_DATETIME is null. Author is the USER_NAME text taken
        /// directly rather than a doctor lookup. The display name is built after the content fetch,
        /// from the document type's name and DOCUMENT_BLOB_TYPE.
        /// </summary>
        private static List<GpxDocument> GetPatientDocuments(string url, bool DelayedLoading, DatabaseAccess dataAccess, 
            int patientId, DateTime minEnteredDate, Dictionary<string, DocumentType> documentTypes,
            Dictionary<string, string> doctors)
        {
            List<GpxDocument> documents = new List<GpxDocument>();
            string sql = $@"
                        SELECT DOCUMENT_ID, SAVED_DATETIME, USER_NAME, 
                        DOCUMENT_DESCRIPTION, FILENAME, DOCUMENT_BLOB_TYPE, DOCUMENT_TYPE
                        FROM CRS_PATIENT_DOCUMENT
                        WHERE DEL_DATETIME IS NULL
                        AND PATIENT_ID = {patientId}
                    ";
            sql += minEnteredDate == MIN_DATE ? "" : $" AND (SAVED_DATETIME >='{minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)}') ";
            dataAccess.ClinicalExecSql(sql);
            using (DbCommand cmd = dataAccess.getClinicalCommand(sql))
            using (DbDataReader result = cmd.ExecuteReader())
                while (result.Read())
                {
                    GpxDocument gpxDocument = new GpxDocument();
                    int documentId = result.GetInt32(result.GetOrdinal("DOCUMENT_ID"));
                    DocumentIdentificator documentIdentificator = new DocumentIdentificator();
                    documentIdentificator.DocumentId = documentId;
                    documentIdentificator.PatientId = patientId;
                    documentIdentificator.DocumentKind = DocumentKind.PatientDocument;
                    gpxDocument.DocumentId = ObjectToString(documentIdentificator);
                    gpxDocument.Author = (result.GetString(result.GetOrdinal("USER_NAME")) ?? "").Trim();
                    string documentExtension = (result.GetString(result.GetOrdinal("DOCUMENT_BLOB_TYPE")) ?? "").Trim();
                    gpxDocument.Subject = (result.GetString(result.GetOrdinal("DOCUMENT_DESCRIPTION")) ?? "").Trim();
                    gpxDocument.Description = DocumentKind.PatientDocument;

                    Logger.LogInfo("RenmeRa: GetRefDocuments GetPatientDocuments(" + DelayedLoading + ")");
                    if (!DelayedLoading)
                    {
                        GetPatientDocumentContent(gpxDocument, url, documentIdentificator);
                        if (gpxDocument.DocumentData == null || gpxDocument.DocumentData.Length == 0)
                        {
                            continue;
                        }
                    }
                    
                    int documentDateOrdinal = result.GetOrdinal("SAVED_DATETIME");
                    if (!result.IsDBNull(documentDateOrdinal))
                    {
                        gpxDocument.DocumentDate = result.GetDateTime(documentDateOrdinal);
                    }

                    // The code is trimmed so it matches the trimmed keys from GetDocumentTypes. An
                    // empty or unknown type gives an empty name.
                    string docType = (result.GetString(result.GetOrdinal("DOCUMENT_TYPE")) ?? "").Trim();

                    string docTypeName = GetDocumentName(documentTypes, docType);

                    // This replaces any name set during the content fetch. For example,
                    // DOCUMENT_ID 7 with type name "Letter" gives 7 + 95 = 102, so "102Letter",
                    // which becomes "102Letter.pdf" below when the blob type is "pdf".
                    gpxDocument.DocumentName = (documentId + 95) + docTypeName;

                    gpxDocument.DocumentExtension = documentExtension;
                    // The extension is appended only when it is non-blank, so a missing blob type
                    // leaves just "102Letter".
                    if (documentExtension.Trim() != "")
                    {
                        gpxDocument.DocumentName = gpxDocument.DocumentName + "." + documentExtension.Trim();
                    }

                    documents.Add(gpxDocument);
                }

            return documents;
        }

        /// <summary>
        /// Patient-document and referral fetches call the same GetDocumentBlob and differ only in
        /// the boolean argument: false here, true for referrals.
        /// </summary>
        private static void GetPatientDocumentContent(GpxDocument gpxDocument, string url, DocumentIdentificator documentIdentificator)
        {
            byte[] data = CrsAppServiceWrapper.GetDocumentBlob(url, documentIdentificator.PatientId, false, documentIdentificator.DocumentId);
            GetUnzippedContent(data, gpxDocument);
        }

        private static void GetReferralDocumentContent(GpxDocument gpxDocument, string url, DocumentIdentificator documentIdentificator)
        {
            byte[] data = CrsAppServiceWrapper.GetDocumentBlob(url, documentIdentificator.PatientId, true, documentIdentificator.DocumentId);
            GetUnzippedContent(data, gpxDocument);
        }

        private static void GetImageDocumentContent(GpxDocument gpxDocument, string url, DocumentIdentificator documentIdentificator)
        {
            byte[] data = CrsAppServiceWrapper.GetImageBlob(url, documentIdentificator.PatientId, documentIdentificator.DocumentId);
            GetUnzippedContent(data, gpxDocument);
        }

        /// <summary>
        /// Loads the e-document as text and, for HL7 attachments, pulls the extension and Base64
        /// payload out of it. It returns without touching the document when the text is empty, when
        /// Description is empty, or when an HL7 message has no "|ED|...^" extension. For any other
        /// attachment type the switch does nothing. DocumentData then becomes an empty array and
        /// the name gets a trailing ".", so eager loading drops the row.
        /// </summary>
        private static void GetEDocumentContent(GpxDocument gpxDocument, string url, DocumentIdentificator documentIdentificator)
        {
            string documentData = CrsAppServiceWrapper.GetEDocumentBlobAsString(url, documentIdentificator.PatientId, documentIdentificator.DocumentId);
            if (string.IsNullOrEmpty(documentData))
            {
                return;
            }
            byte[] documentContent = new byte[0];
            string attachmentExtension = "";
            string documentDescription = gpxDocument.Description;
            if (string.IsNullOrEmpty(documentDescription))
            {
                return;
            }

            switch (documentIdentificator.AttachmenType)
            {
                case AttachmenType.HL7:
                    attachmentExtension = AttachmentExtension(documentData);
                    if (attachmentExtension.Trim() == "") 
                        return;
                    documentContent = AttachmentContent(documentData);
                    break;
            }

            // The name gets "." plus the extension. For example, "105Lipids" with "PDF" becomes
            // "105Lipids.PDF".
            gpxDocument.DocumentData = documentContent;

            gpxDocument.DocumentName = gpxDocument.DocumentName + "." + attachmentExtension;
        }

        /// <summary>
        /// Maps a trimmed type code to its DocumentName. It returns "" for a null or empty code, or
        /// for a code absent from the lookup.
        /// </summary>
        private static string GetDocumentName(Dictionary<string, DocumentType> documentTypes, string documentType)
        {
            if (string.IsNullOrEmpty(documentType))
            {
                return "";
            }

            DocumentType type;
            documentTypes.TryGetValue(documentType, out type);
            if (type == null)
            {
                return "";
            }

            return type.DocumentName;
        }

        /// <summary>
        /// Fills in content for a document previously returned under delayed loading. It decodes
        /// the DocumentId back to a DocumentIdentificator and dispatches on DocumentKind to the
        /// matching fetcher, and the passed document is modified in place. Because the add is in
        /// finally, the returned list holds exactly that document on every normal return, including
        /// when the kind matches none of the four branches. If decoding or fetching throws, the
        /// exception still propagates.
        /// </summary>
        public static List<GpxDocument> GetDocumentContent(GpxDocument document, string url)
        {
            List<GpxDocument> documents = new List<GpxDocument>();
            try
            {
                DocumentIdentificator documentIdentificator = (DocumentIdentificator)StringToObject(document.DocumentId);
                if (documentIdentificator.DocumentKind.Equals(DocumentKind.Edoc))
                {
                    GetEDocumentContent(document, url, documentIdentificator);
                    return documents;
                }

                if (documentIdentificator.DocumentKind.Equals(DocumentKind.Image))
                {
                    GetImageDocumentContent(document, url, documentIdentificator);
                    return documents;
                }

                if (documentIdentificator.DocumentKind.Equals(DocumentKind.PatientDocument))
                {
                    GetPatientDocumentContent(document, url, documentIdentificator);
                    return documents;
                }

                if (documentIdentificator.DocumentKind.Equals(DocumentKind.RefDocument))
                {
                    GetReferralDocumentContent(document, url, documentIdentificator);
                    return documents;
                }
            }
            finally
            {
                documents.Add(document);
            }

            return documents;
        }

        /// <summary>
        /// Serializes obj with BinaryFormatter and Base64-encodes the bytes, producing the opaque
        /// DocumentId string that StringToObject reverses.
        /// </summary>
        public static string ObjectToString(object obj)
        {
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, obj);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Decodes the Base64 string and deserializes it through DocumentIdentificatorBinder, which
        /// limits which types can be resolved. Invalid Base64 throws FormatException, and a
        /// disallowed type throws SerializationException from the binder.
        /// </summary>
        public static object StringToObject(string base64String)
        {
            byte[] bytes = Convert.FromBase64String(base64String);
            using (MemoryStream memStream = new MemoryStream(bytes, 0, bytes.Length))
            {
                // The stream wraps the same array, so this write stores identical bytes and leaves
                // Position at the end. Resetting Position to 0 is what lets Deserialize read from
                // the start.
                memStream.Write(bytes, 0, bytes.Length);
                memStream.Position = 0;
                return new BinaryFormatter { Binder = new DocumentIdentificatorBinder() }.Deserialize(memStream);
            }
        }

        /// <summary>
        /// Resolves each serialized type name with Type.GetType and accepts only
        /// DocumentIdentificator, primitive types, enums, string and DateTime. Anything else,
        /// including a name that cannot be resolved, throws SerializationException. A field added
        /// to DocumentIdentificator must have a type in these categories, or be allowed here,
        /// before its ids can be decoded.
        /// </summary>
        private sealed class DocumentIdentificatorBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type != null && (type == typeof(DocumentIdentificator) || type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(DateTime)))
                {
                    return type;
                }

                throw new SerializationException("Unexpected type in document identifier: " + typeName);
            }
        }
    }
}
