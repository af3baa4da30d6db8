namespace QuareVel.DocumentManagement.Model
{
    /// <summary>
    /// Defines the recipient of a document.
    /// </summary>
    public enum DocumentRecipientType
    {
        /// <summary>
        /// Numbering starts at 1, so a default of 0 is no defined recipient.
        /// </summary>
        Patient = 1,

        Parents = 2,

        Caregiver = 3
    }

    /// <summary>
    /// Defines the type of a document.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// Here 0 is a real document type, so a default value cannot be told apart from
        /// SitePatientSummaryReport.
        /// </summary>
        SitePatientSummaryReport = 0,

        AudioScStatisticFile = 1
    }

    /// <summary>
    /// Defines the editor used for letters.
    /// </summary>
    public enum LetterEditorType
    {
        Telerik = 0,

        DevExpress = 1
    }

    /// <summary>
    /// Defines the recipient of a letter.
    /// </summary>
    public enum LetterRecipientType
    {
        /// <summary>
        /// Uses the same values as DocumentRecipientType, so a conversion by number keeps the
        /// meaning.
        /// </summary>
        Patient = 1,

        Parents = 2,

        Caregiver = 3
    }

    /// <summary>
    /// Defines the status of a patient document.
    /// </summary>
    public enum PatientDocumentStatusType
    {
        /// <summary>
        /// The four states are consecutive values starting from a high base; Draft, Sent and
        /// Received are None plus 1, 2 and 3.
        /// </summary>
        None = 268431360,

        Draft = 268431361,

        Sent = 268431362,

        Received = 268431363
    }

    /// <summary>
    /// Defines the file type of a patient document.
    /// </summary>
    public enum PatientDocumentType
    {
        Docx = 1,

        Doc = 2,

        Tiff = 3,

        Gif = 4,

        Bmp = 5,

        Jpg = 6,

        Png = 7,

        Pdf = 8
    }

    /// <summary>
    /// Defines the type of raw document data.
    /// </summary>
    public enum RawDataType
    {
        /// <summary>
        /// Values 1 to 8 are the same as in PatientDocumentType; CSV (9) exists only here.
        /// </summary>
        DOCX = 1,

        DOC = 2,

        TIFF = 3,

        GIF = 4,

        BMP = 5,

        JPG = 6,

        PNG = 7,

        PDF = 8,

        CSV = 9
    }
}
