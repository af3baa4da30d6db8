/*
 * Declares recording, for one data exchange system id, which patients and audiology tests were
 * exported. Each is given as a read-only map from entity Guid to a DateTime, and the result is a
 * DtoBusinessEntity.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;

namespace QuareVel.PatientManagement.Contracts.Services.DataExchange;

public interface ITrackExportedPatientAndTestsService
{
    DtoBusinessEntity Track(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> patients, IReadOnlyDictionary<Guid, DateTime> audiologyTests);
    Task<DtoBusinessEntity> TrackAsync(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> patients, IReadOnlyDictionary<Guid, DateTime> audiologyTests, CancellationToken cancellationToken);
}
