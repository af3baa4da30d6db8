/*
 * Declares how patient and test data for an OZ7 export are gathered, in three selections, only as
 * asynchronous cancellable calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.DataExchange.Oz7;

namespace QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.Oz7
{
    /// <summary>
    /// Loads the data of patients and tests for an OZ7 export.
    /// </summary>
    public interface ILoadOz7ExportDataAccessService
    {
        Task<IEnumerable<DtoOz7ExportData>> GetAllTestsOfAllPatientsAsync(CancellationToken cancellationToken);
        Task<IEnumerable<DtoOz7ExportData>> GetUnexportedTestsOfAllPatientsDataAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Limits the result to the patients whose IDs are passed.
        /// </summary>
        Task<IEnumerable<DtoOz7ExportData>> GetAllTestsOfSelectedPatientsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
    }
}
