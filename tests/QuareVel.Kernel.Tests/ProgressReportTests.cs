/*
 * Checks that steps are turned into a percentage: one of three steps gives 33, truncated from
 * 33.3, against a total of 100; a zero total or a step past the total throws.
 */
using QuareVel.ProgressReport.Contracts.Model;

namespace QuareVel.Kernel.Tests;

public class ProgressReportTests
{
    [Fact]
    public void StepsAreReportedAsATruncatedPercentage()
    {
        var progress = new PercentProgressInformationEventArgs("upload", 3, 1);

        Assert.Equal(33, progress.CurrentStep);
        Assert.Equal(100, progress.TotalSteps);
        Assert.Throws<ArgumentOutOfRangeException>(() => new PercentProgressInformationEventArgs("upload", 0, 0));
        Assert.Throws<ArgumentOutOfRangeException>(() => new PercentProgressInformationEventArgs("upload", 3, 4));
    }
}
