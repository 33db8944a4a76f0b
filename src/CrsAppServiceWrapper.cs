/*
 * Fetches stored binary data (patient and referral documents, image attachments and e-documents)
 * from a SOAP binary-file service and returns it either as raw bytes or as UTF-8 text. Each public
 * method only picks a table and field name and passes them, with the patient and record id, to one
 * of two private workers that build a GET_FILE_BLOB XML request. GetBlob asks for the data in
 * pieces, reads the next offset and total size from each reply, and joins the pieces. BlobAsString
 * makes one call and unzips the reply when it is a zip archive. Every public call builds a fresh
 * client through NewClient.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using CallaVik.common;
using CallaVik.ServiceReference;

namespace CallaVik
{
    public class CrsAppServiceWrapper
    {
        /// <summary>
        /// Passes null as the file name, so a zipped reply is cut down to its first entry.
        /// </summary>
        public static string GetBlobAsString(string url, int patientId, bool isReferral, int documentId)
        {
            return GetBlobAsString(url, patientId, null, isReferral, documentId);
        }

        public static string GetBlobAsString(string url, int patientId, string fileToUnzip, bool isReferral, int documentId)
        {
            // isReferral picks the referral table instead of the patient document table; both keep
            // the data in DOCUMENT_BLOB.
            return BlobAsString(NewClient(url), patientId, fileToUnzip, isReferral ? "CRS_REF_DOCUMENT" : "CRS_PATIENT_DOCUMENT", 
                "DOCUMENT_BLOB", documentId);
        }
        
        public static string GetImageBlobAsString(string url, int patientId, int imageId)
        {
            return BlobAsString(NewClient(url), patientId, "", "ATTACHMENT", "DATA", imageId);           
        }

        /// <summary>
        /// The e-document table holds two blobs: RESULT_DOCUMENT, read here and by
        /// GetEDocumentBlobResult, and DATA, read by GetEDocumentBlobAsString and GetEDocumentBlob.
        /// </summary>
        public static string GetEDocumentBlobAsStringResult(string url, int patientId, int documentId)
        {
            return BlobAsString(NewClient(url), patientId, "", "CRS_EDOCUMENT", "RESULT_DOCUMENT", documentId);
        }

        /// <summary>
        /// The byte versions go through GetBlob, so they read large values in pieces and never
        /// unzip.
        /// </summary>
        public static byte[] GetEDocumentBlobResult(string url, int patientId, int documentId)
        {
            return GetBlob(url, patientId, "CRS_EDOCUMENT", "RESULT_DOCUMENT", documentId);
        }

        public static string GetEDocumentBlobAsString(string url, int patientId, int documentId)
        {

            return BlobAsString(NewClient(url), patientId, "", "CRS_EDOCUMENT", "DATA", documentId);
        }
        public static byte[] GetImageBlob(string url, int patientId, int imageId)
        {
            return GetBlob(url, patientId, "ATTACHMENT", "DATA", imageId);
        }

        public static byte[] GetEDocumentBlob(string url, int patientId, int documentId)
        {
            return GetBlob(url, patientId, "CRS_EDOCUMENT", "DATA", documentId);
        }

        public static byte[] GetDocumentBlob(string url, int patientId, bool isReferral, int documentId)
        {
            return GetBlob(url, patientId, isReferral ? "CRS_REF_DOCUMENT" : "CRS_PATIENT_DOCUMENT", 
                "DOCUMENT_BLOB", documentId);
        }

        /// <summary>
        /// Sends one request with an empty LOADFROM, so only what a single call returns is decoded;
        /// there is no paging loop as in GetBlob. A failed call or a null payload gives an empty
        /// string, not null.
        /// </summary>
        private static string BlobAsString(BinaryFileClient client, int patientId, string fileToUnzip, string tableName, string fieldName, int documentId)
        {
            var request = string.Format("<GET_FILE_BLOB><PATIENT_ID>{0}</PATIENT_ID><TABLE>{1}</TABLE><FIELD>{2}</FIELD><KEY>{3}</KEY>" +
                "<LOADFROM>{4}</LOADFROM></GET_FILE_BLOB>", patientId, tableName, fieldName, documentId, ""); 
            string resultInfoXml = null;
            byte[] dataReturned = {};
            if (!client.GetBlob(request, ref resultInfoXml, ref dataReturned) || dataReturned == null)
            {
                return "";
            }

            // A zip reply is unzipped to the entry matching fileToUnzip, or to the first entry
            // when that is null or empty. If no entry matches, the raw archive bytes are decoded
            // instead.
            if (Compression.IsZip(dataReturned))
            {
                byte[] destinationFile;
                string destinationFilename;
                return new System.Text.UTF8Encoding().GetString(Compression.UnzipFile(dataReturned, fileToUnzip,
                                                                        out destinationFile, out destinationFilename)
                                                            ? destinationFile
                                                            : dataReturned);
            }

            return new System.Text.UTF8Encoding().GetString(dataReturned);
        }

        /// <summary>
        /// Returns null, not an empty array, when any call fails, and the pieces already read are
        /// dropped.
        /// </summary>
        private static byte[] GetBlob(string url, int patientId, string tableName, string fieldName, int documentId)
        {
            // totalDataSize starts at -1 and is reset from each reply, so a reply without DATASIZE
            // ends the loop after one pass (0 < -1 is false).
            var loadFrom = 0;
            var totalDataSize = -1;
            string resultInfoXml = null;
            byte[] returnedData = {};
            var accumulator = new List<byte>();
            var client = NewClient(url);

            //Attachments can be up to 2GB, so the code below loops in multiple calls if need be. 
            //The web service only returns 5MB at a time.
            do
            {
                var request = string.Format("<GET_FILE_BLOB><PATIENT_ID>{0}</PATIENT_ID><TABLE>{1}</TABLE>" +
                "<FIELD>{2}</FIELD><KEY>{3}</KEY>" +
                "<LOADFROM>{4}</LOADFROM></GET_FILE_BLOB>", patientId, tableName, fieldName, documentId, loadFrom);

                if (!client.GetBlob(request, ref resultInfoXml, ref returnedData) || returnedData == null)
                {
                    return null;
                }
                accumulator.AddRange(returnedData);
                // For example, a reply with LOADFROM 5242880 and DATASIZE 12000000 makes the next
                // request start at 5242880. The loop stops once the returned LOADFROM is no longer
                // below the total.
                ExtractResultInfo(resultInfoXml, out loadFrom, out totalDataSize);
            } while (loadFrom < totalDataSize);
            return accumulator.ToArray();
        }

        /// <summary>
        /// Finds the first LOADFROM and DATASIZE values by plain string search, not an XML parser.
        /// A missing tag or a blank value keeps the default (0 for the position, -1 for the size).
        /// A non-numeric value makes int.Parse throw.
        /// </summary>
        private static void ExtractResultInfo(string ResultInfoXML, out int loadPosition, out int dataSize)
        {
            dataSize = -1;
            loadPosition = 0;

            var loadFromStart = ResultInfoXML.IndexOf("<LOADFROM>", 0);
            var loadFromEnd = ResultInfoXML.IndexOf("</LOADFROM>", 0);

            var dataSizeStart = ResultInfoXML.IndexOf("<DATASIZE>", 0);
            var dataSizeEnd = ResultInfoXML.IndexOf("</DATASIZE>", 0);

            if (dataSizeStart >= 0 && dataSizeEnd >= 0)
            {
                var sDataSize = ResultInfoXML.Substring(dataSizeStart + "<DATASIZE>".Length,
                                       dataSizeEnd - dataSizeStart - "<DATASIZE>".Length);

                if (!sDataSize.Trim().Equals(""))
                {
                    dataSize = int.Parse(sDataSize);
                }
            }

            if (loadFromStart >= 0 && loadFromEnd >= 0)
            {
                var sLoadFrom = ResultInfoXML.Substring(loadFromStart + "<LOADFROM>".Length,
                                       loadFromEnd - loadFromStart - "<LOADFROM>".Length);

                if (!sLoadFrom.Trim().Equals(""))
                {
                    loadPosition = int.Parse(sLoadFrom);
                }
            }
        }

        private static BinaryFileClient NewClient(string url)
        {
            // The service returns up to 5 MB (5,242,880 bytes) a call, as base64, a third bigger,
            // inside the SOAP envelope, so the buffer is twice that size. The pool and
            // received-message limits follow the buffer size, so a larger reply is rejected.
            var basicHttpBinding = new BasicHttpBinding { Name = "IBinaryFilebinding", MaxBufferSize = 2 * 5242880 };
            basicHttpBinding.MaxBufferPoolSize = basicHttpBinding.MaxBufferSize;
            basicHttpBinding.MaxReceivedMessageSize = basicHttpBinding.MaxBufferSize;
            // The service path is appended to url exactly as given, so a trailing slash on url
            // gives a doubled slash.
            var endpointAddress = new EndpointAddress(url + "/soap/IBinaryFile");
            return new BinaryFileClient(basicHttpBinding, endpointAddress);
        }
    }
}
