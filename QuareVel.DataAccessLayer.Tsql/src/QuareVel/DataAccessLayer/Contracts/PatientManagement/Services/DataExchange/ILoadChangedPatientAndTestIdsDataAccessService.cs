using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.AudiologyTestManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange
{
    /// <summary>
    /// Loads the ids of the patients and tests that changed since their last export to a data exchange system.
    /// </summary>
    public interface ILoadChangedPatientAndTestIdsDataAccessService
    {
        IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> Load(Guid dataExchangeSystemId, PatientAndTestChangeDetectionRule patientAndTestChangeDetectionRule);
        Task<IEnumerable<DtoPatientIdWithOptionalAudiologyTestId>> LoadAsync(Guid dataExchangeSystemId, PatientAndTestChangeDetectionRule patientAndTestChangeDetectionRule, CancellationToken cancellationToken);
    }
}
