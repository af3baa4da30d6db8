/*
 * Checks, on a fresh data store for each test, which changes the audit trail records and under
 * whose name. Each test adds a patient and a site through the business services. It then reads
 * every audit session and pairs each data entry with the session it belongs to. The saved audit
 * trail configuration decides whether entries appear, so it must be saved before the changes it is
 * meant to govern.
 */
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>The audit trail the data store writes for the changes the audit trail configuration asks to audit.</summary>
public sealed class AuditTrailTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so every test gets its own database
    /// files, and Dispose deletes them again.
    /// </summary>
    private readonly BusinessServicesFixture _fixture = BusinessServicesFixture.Create();

    public void Dispose() => _fixture.Dispose();

    private T Get<T>() => _fixture.Get<T>();

    /// <summary>
    /// Saves one patient and one site. The site code is a parameter so that a second call in the
    /// same test can use a different code.
    /// </summary>
    private void AddPatientAndSite(string siteCode = "S1")
    {
        var patient = new DtoPatientInformation();
        patient.GetOrCreatePatientWithContact(Guid.NewGuid(), "Mia", "Berg");
        Assert.True(Get<IAddDtoPatientInformationService>().Add(patient).IsOperationSuccessful);
        Assert.True(Get<ISaveSiteService>().AddSite(new Site { Id = Guid.NewGuid(), Name = "North", Code = siteCode }).success);
    }

    private List<(AuditTrailSession Session, AuditTrailDataEntry Entry)> Entries()
    {
        var sessions = Get<ILoadAuditTrailSessionListService>().Load().ToList();
        var entries = Get<ILoadAuditTrailDataEntryListService>().LoadByAuditTrailSessionIds(sessions.Select(s => s.Id));
        // Single throws when an entry's session id matches no loaded session or more than one, so
        // an orphaned entry fails the test instead of being dropped.
        return entries.Select(e => (sessions.Single(s => s.Id == e.SessionId), e)).ToList();
    }

    [Fact]
    public void ChangesAreAuditedWithTheSessionsUser()
    {
        var profile = _fixture.AddProfile("Screeners");
        var user = _fixture.AddUser("anna", "secret", profile.Id);
        // The fixture's login stores the user id and login name for the audit trail, and the
        // session's user fields checked below come from there.
        _fixture.LogIn("anna", "secret");

        AddPatientAndSite();

        var entries = Entries();
        var patientEntry = Assert.Single(entries, e => e.Entry.EntityName == "Patient");
        Assert.Equal((AuditTrailOperation.Insert, user.Id, "anna"), (patientEntry.Entry.Operation, patientEntry.Session.UserId, patientEntry.Session.UserLoginName));
        Assert.Contains(entries, e => e.Entry.EntityName == "Site");
    }

    [Fact]
    public void SkippedComponentsAndADisabledAuditTrailWriteNoEntries()
    {
        // Skipping the patient management component removes only the patient entries; the site
        // still goes through the audit trail.
        Get<ISaveConfigurationService<AuditTrailConfigurationSettings>>().Save(new AuditTrailConfigurationSettings { SkippedAuditTrailComponents = new[] { Signatures.ComponentPatientTestManagement } });
        AddPatientAndSite();
        Assert.DoesNotContain(Entries(), e => e.Entry.EntityName == "Patient");
        Assert.Contains(Entries(), e => e.Entry.EntityName == "Site");

        Get<ISaveConfigurationService<AuditTrailConfigurationSettings>>().Save(new AuditTrailConfigurationSettings { EnableAuditTrail = false });
        // Counting before the second add means the check holds whatever the count was; with
        // auditing disabled, the count must not grow.
        var before = Entries().Count;
        AddPatientAndSite("S2");
        Assert.Equal(before, Entries().Count);
    }
}
