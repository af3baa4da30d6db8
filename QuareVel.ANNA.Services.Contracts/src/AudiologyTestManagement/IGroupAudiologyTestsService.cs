/*
 * Takes a set of audiology test overviews to group; Group returns nothing.
 */
using QuareVel.ANNA.Dto.AudiologyTestManagement.Results;

namespace QuareVel.ANNA.Services.Contracts.AudiologyTestManagement;

public interface IGroupAudiologyTestsService
{
    void Group(IEnumerable<DtoAudiologyTestOverview> audiologyTestOverview);
}
