using System.Collections.Concurrent;

namespace QuareVel.DataExchange.BavariaSolronor.Model;

/// <summary>
/// Holds all entites for the export.
/// </summary>
public class DtoExportData
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="DtoExportData"/> class.
    /// </summary>
    public DtoExportData()
    {
        // Concurrent bags allow patients to be processed in parallel while results, records and
        // error messages are added without external locking; they keep no insertion order.
        this.SinglePatientExportSummaries = new ConcurrentBag<SinglePatientDataExportResult>();
        this.BavariaSolronorPatientTestRecords = new ConcurrentBag<MedicalRecordsPatientTestRecord>();
        this.PatientExportExceptions = new ConcurrentBag<string>();
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets the hearing screeining patient sammary
    /// </summary>
    public ConcurrentBag<SinglePatientDataExportResult> SinglePatientExportSummaries { get; }

    /// <summary>
    /// Gets the recrods
    /// </summary>
    public ConcurrentBag<MedicalRecordsPatientTestRecord> BavariaSolronorPatientTestRecords { get; }

    /// <summary>
    /// Gets the list of bavaria solronor export exceptions
    /// </summary>
    public ConcurrentBag<string> PatientExportExceptions { get; }

    /// <summary>
    /// Gets the bavaria solronor medical record object
    /// </summary>
    public MedicalRecords BavariaSolronorExportRecords
    {
        // Each read builds a new MedicalRecords from a snapshot of the bag, so records added later
        // are not reflected in an earlier result, and the element order is not guaranteed.
        get
        {
            return new MedicalRecords
            {
                PatientTestRecord = this.BavariaSolronorPatientTestRecords.ToArray(),
            };
        }
    }
    #endregion
}
