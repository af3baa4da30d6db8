using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchange.Model;

namespace QuareVel.DataExchange.Contracts.Services.Export;

/// <summary>
/// Loads the patients and tests of an export and records what was exported.
/// </summary>
public interface IExportSupporter
{
    /// <summary>
    /// Loads the records of the given selection for the export that the characteristics describe.
    /// </summary>
    Task<DataExchangeResultEntities<T>> RetrieveExportDataAsync<T>(ExportCharacteristics exportCharacteristics, ExportSelection exportSelection, CancellationToken cancellationToken) where T : class, new();

    /// <summary>
    /// Records the export times of patients and tests; returns success and the message id.
    /// </summary>
    (bool MarkingSuccessful, Guid? PatientDataAccessMessageId) MarkAsExported(ExportCharacteristics exportCharacteristics, IReadOnlyDictionary<Guid, DateTime> patientMap, IReadOnlyDictionary<Guid, DateTime> testMap);
}
