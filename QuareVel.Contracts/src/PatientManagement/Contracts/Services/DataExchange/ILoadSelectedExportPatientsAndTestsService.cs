/*
 * Declares loading selected patient and test export data for given ExportCharacteristics; its
 * signatures match the other export loaders, so implementations are interchangeable at call sites.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchange.Model;
using QuareVel.Dto;
using QuareVel.Dto.DataExchange;

namespace QuareVel.PatientManagement.Contracts.Services.DataExchange;

public interface ILoadSelectedExportPatientsAndTestsService
{
    DtoBusinessResultEntities<DtoExportPatientData> Get(ExportCharacteristics exportCharacteristics);
    Task<DtoBusinessResultEntities<DtoExportPatientData>> GetAsync(ExportCharacteristics exportCharacteristics, CancellationToken cancellationToken);
}
