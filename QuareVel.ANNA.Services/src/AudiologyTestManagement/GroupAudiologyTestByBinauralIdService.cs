/*
 * Links pairs of audiology test overviews in place. When a test's binaural id matches another
 * test's own id in the same collection, both tests receive one newly generated linked-group id.
 */
using QuareVel.ANNA.Dto.AudiologyTestManagement.Results;
using QuareVel.ANNA.Services.Contracts.AudiologyTestManagement;

namespace QuareVel.ANNA.Services.AudiologyTestManagement;

internal class GroupAudiologyTestByBinauralIdService : IGroupAudiologyTestsService
{
    private readonly Guid _undefinedGuid = new Guid("FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF");
    public void Group(IEnumerable<DtoAudiologyTestOverview> audiologyTestOverview)
    {
        var audiologyTests = audiologyTestOverview as DtoAudiologyTestOverview[] ?? audiologyTestOverview.ToArray();

        if (!audiologyTests.Any())
        {
            return;
        }

        foreach (var audiologyTest in audiologyTests)
        {
            // Tests that already have a group id are skipped, so each pair is linked only once.
            // For example, if A points at B and B points at A, visiting A gives both the same new
            // id, and B is passed over later.
            if (audiologyTest?.BinauralTestId != null &&
                audiologyTest.BinauralTestId != Guid.Empty &&
                audiologyTest.BinauralTestId != _undefinedGuid &&
                audiologyTest.LinkedTestsGroupId == null)
            {
                var foundAudiologyTest =
                    audiologyTests
                        .FirstOrDefault(
                            at => at?.AudiologyTestId == audiologyTest.BinauralTestId);

                if (foundAudiologyTest != null)
                {
                    var linkedTestGroupId = Guid.NewGuid();
                    audiologyTest.LinkedTestsGroupId = linkedTestGroupId;
                    foundAudiologyTest.LinkedTestsGroupId = linkedTestGroupId;
                }

            }
        }
    }
}
