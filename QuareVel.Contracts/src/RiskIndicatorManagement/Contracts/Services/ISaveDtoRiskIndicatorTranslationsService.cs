/*
 * Write contract that adds or updates a risk indicator given as a DtoRiskIndicatorTranslations.
 * Each operation is synchronous or asynchronous with cancellation and returns a bool and a
 * nullable Guid.
 */
using QuareVel.Dto.RiskIndicatorManagement;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface ISaveDtoRiskIndicatorTranslationsService
{
    (bool, Guid?) AddRiskIndicator(DtoRiskIndicatorTranslations dtoRiskIndicatorTranslations);

    Task<(bool, Guid?)> AddRiskIndicatorAsync(DtoRiskIndicatorTranslations dtoRiskIndicatorTranslations, CancellationToken cancellationToken);

    (bool, Guid?) UpdateRiskIndicator(DtoRiskIndicatorTranslations dtoRiskIndicatorTranslations);

    Task<(bool, Guid?)> UpdateRiskIndicatorAsync(DtoRiskIndicatorTranslations dtoRiskIndicatorTranslations, CancellationToken cancellationToken);
}
