/*
 * Runs the maintenance job service on a new database that has not been updated yet, and checks the
 * execution it records and the summary it reports. It then checks that, of several stored
 * executions of one job version, the latest is the one loaded.
 */
using QuareVel.JobManagement;
using QuareVel.JobManagement.MessageHub;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.JobManagement.Services;
using QuareVel.JobManagement.Services.JobExecutionInfo;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>The maintenance jobs the start runs, the record of their executions and their message hub summary.</summary>
public sealed class JobExecutionTests
{
    [Fact]
    public async Task LowLevelMaintenanceUpdatesTheNewDatabaseAndRecordsTheRun()
    {
        // initialize: false leaves the database update to the maintenance run under test.
        using var fixture = BusinessServicesFixture.Create(initialize: false);
        object? summary = null;
        // The handler must be attached before the run because the summary is raised during it; if
        // it is raised more than once, the last value is kept.
        fixture.Get<IMessagingContainerManagerService>().MessageSourceSummarySet += (_, e) => summary = e.SummaryInfo.Summary;

        var executions = await fixture.Get<IRunMaintenanceJobsService>().RunLowLevelMaintenanceAsync(false, CancellationToken.None);

        var execution = Assert.Single(executions).Value;
        Assert.Equal(Signatures.DataStoreMaintenanceJob, execution.Signature);
        Assert.True(execution.Result?.HasFlag(JobExecutionResult.Successfully));
        Assert.NotEqual(default, execution.Created);
        Assert.Equal(JobMessageSummary.LowLevelMaintenanceExecutionSuccessfully, summary);
    }

    [Fact]
    public void TheLatestExecutionOfAJobVersionIsLoaded()
    {
        using var fixture = BusinessServicesFixture.Create();
        var job = Guid.NewGuid();
        fixture.Get<ISaveJobExecutionInformationService>().Save(new[]
        {
            new JobExecutionInformation { Signature = job, Version = "1.0", Result = JobExecutionResult.Failure, Created = DateTime.Now.AddDays(-1) },
            new JobExecutionInformation { Signature = job, Version = "1.0", Result = JobExecutionResult.Successfully }
        });

        var load = fixture.Get<ILoadJobExecutionInformationService>();
        Assert.Equal(JobExecutionResult.Successfully, load.LoadLatest(job, "1.0").Entity.Result);
        // A version with no stored executions gives a null entity, not the record of another
        // version.
        Assert.Null(load.LoadLatest(job, "2.0").Entity);
    }
}
