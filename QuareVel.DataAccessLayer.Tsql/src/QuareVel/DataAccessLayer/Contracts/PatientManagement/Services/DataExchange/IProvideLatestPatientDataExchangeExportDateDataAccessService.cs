using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.AudiologyTestManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange
{
    /// <summary>
    /// Provides the latest date a patient was exported to a data exchange system, <see langword="null"/> if none was.
    /// </summary>
    public interface IProvideLatestPatientDataExchangeExportDateDataAccessService
    {
        DateTime? GetLatest(Guid dataExchangeSystemId);
        Task<DateTime?> GetLatestAsync(Guid dataExchangeSystemId, CancellationToken cancellationToken);
    }
}
