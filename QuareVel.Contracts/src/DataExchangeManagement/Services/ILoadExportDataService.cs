/*
 * Loads export data per patient for the given export characteristics and patient identifiers. Each
 * patient identifier is optionally paired with an audiology test identifier. The synchronous and
 * cancellable asynchronous forms take the same inputs.
 */
using QuareVel.Dto.AudiologyTestManagement;
using QuareVel.Dto.DataExchange;

namespace QuareVel.DataExchangeManagement.Services
{
    public interface ILoadExportDataService
    {
        IEnumerable<DtoExportPatientData> Load(DataExchange.Model.ExportCharacteristics exportCharacteristics,
                                               IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> patientAndTestIds);

        Task<IEnumerable<DtoExportPatientData>> LoadAsync(DataExchange.Model.ExportCharacteristics exportCharacteristics,
                                                          IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> patientAndTestIds,
                                                          CancellationToken cancellationToken);
    }
}
