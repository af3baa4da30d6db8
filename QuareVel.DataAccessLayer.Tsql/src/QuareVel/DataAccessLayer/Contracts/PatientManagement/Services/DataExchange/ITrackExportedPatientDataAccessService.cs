using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.AudiologyTestManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange
{
    /// <summary>
    /// Records the export dates of patients exported to a data exchange system.
    /// </summary>
    public interface ITrackExportedPatientDataAccessService
    {
        void TrackExportedPatientIds(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> exportedPatients);
        Task TrackExportedPatientIdsAsync(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> exportedPatients, CancellationToken cancellationToken);
    }
}
