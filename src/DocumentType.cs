/*
 * Plain data holders for documents: a code-and-name pair, string tags for document kinds, and a
 * serializable key of document, patient, attachment type and kind.
 */
namespace CallaVik
{
    class DocumentType
    {
        public string DocumentCode;
        public string DocumentName;
    }

    static class DocumentKind
    {
        public static string PatientDocument = "PATIENT_DOCUMENT";

        public static string RefDocument = "REFERRAL_document";

        public static string Image = "IMAGE";

        public static string Edoc = "EDOCUMENT";
    }

    /// <summary>
    /// Serializable marks all four fields for runtime serialization.
    /// </summary>
    [System.Serializable]
    class DocumentIdentificator
    {
        public int DocumentId;

        public int PatientId;

        public AttachmenType AttachmenType;

        public string DocumentKind;
    }
}
