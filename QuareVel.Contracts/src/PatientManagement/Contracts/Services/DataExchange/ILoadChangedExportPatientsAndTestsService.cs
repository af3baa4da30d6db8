/*
 * Declares loading changed patient and test export data for given ExportCharacteristics, returning
 * DtoBusinessResultEntities of DtoExportPatientData, blocking or as a cancellable task.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataExchange.Model;
using QuareVel.Dto;
using QuareVel.Dto.DataExchange;

namespace QuareVel.PatientManagement.Contracts.Services.DataExchange;

public interface ILoadChangedExportPatientsAndTestsService
{
    DtoBusinessResultEntities<DtoExportPatientData> Get(ExportCharacteristics exportCharacteristics);
    Task<DtoBusinessResultEntities<DtoExportPatientData>> GetAsync(ExportCharacteristics exportCharacteristics, CancellationToken cancellationToken);
}
