/*
 * Contract that loads risk indicators with their translations; the boolean flag limits the result
 * to active ones.
 */
using QuareVel.Dto.RiskIndicatorManagement;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface ILoadRiskIndicatorListService
{
    IEnumerable<DtoRiskIndicatorTranslations> Load(bool loadActiveRisksOnly);

    Task<IEnumerable<DtoRiskIndicatorTranslations>> LoadAsync(bool loadActiveRisksOnly, CancellationToken cancellationToken);
}
