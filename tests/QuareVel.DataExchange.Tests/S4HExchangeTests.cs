/*
 * Runs the PRISARIA England (S4H) exchange through a saved preset, with its sync-all response
 * supplied from a local XML file. Run sets up the program data folder and runs first-start
 * initialization for the S4H tracking system. It then writes the sync file and an AppConfig.json
 * that points the plug-in options at it, and runs the preset. The tests check that users, risk
 * factors and facilities are imported, that a later sync without facility data keeps the facility
 * active, and that refused or malformed sync data produces an error summary.
 */
using PATH.DataExchange.PRISARIA.England.Model;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.DataExchange.PRISARIA.Contracts.Model;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using Xunit;

namespace QuareVel.DataExchange.Tests;

/// <summary>
/// The PRISARIA England (S4H) exchange, run through its preset. The sync data comes from the file
/// that the plug-in options name (LoadConfigFromFile), as the program takes it instead of the
/// sync-all message of the S4H service.
/// </summary>
public sealed class S4HExchangeTests : IDisposable
{
    private readonly DataExchangeFixture _fixture = DataExchangeFixture.Create();

    public void Dispose() => _fixture.Dispose();

    /// <summary>
    /// Every call repeats setup and initialization and rewrites both files, so a second call in one
    /// test replaces the sync data of the first.
    /// </summary>
    private (object? Summary, List<string> Messages) Run(string syncResponse)
    {
        // The program data folder that the program sets up at its start (its common application folder option).
        _fixture.Get<ISetupApplicationEnvironmentInformationService>().Setup(_fixture.Folder, null, null);
        // The S4H tracking system's seeds (profiles among them), as the program's first start with S4H makes them.
        _fixture.Get<IInitializeApplicationService>().InitializeAsync(
            new ApplicationInitializationConfiguration { TrackingSystemId = Signatures.TrackingSystemPrisariaUk }, CancellationToken.None).GetAwaiter().GetResult();
        var syncFile = Path.Combine(_fixture.Folder, "sync.xml");
        File.WriteAllText(syncFile, syncResponse);
        // Backslashes in the path are doubled so that the path stays a valid JSON string on
        // Windows.
        File.WriteAllText(Path.Combine(_fixture.Folder, "AppConfig.json"),
            "{ \"S4HDataExchangePluginOptions\": { \"LoadConfigFromFile\": \"" + syncFile.Replace("\\", "\\\\") + "\" } }");
        // A remote address is given in the settings, but the sync data itself is read from the
        // file that the options name.
        var settings = new EspConfigurationSetting
        {
            HomeSite = "RX1", EspRemoteAddress = "https://localhost:1/csp/esp/ProxyService.cls",
            DefaultUserProfileId = Signatures.StandardUserProfileId,
        };
        var (summary, _, messages) = _fixture.RunPreset(Signatures.DataExchangeEsp, settings);
        return (summary, messages);
    }

    /// <summary>
    /// Wraps a result and any content in the response envelope; the message reference and time stay
    /// fixed for every test.
    /// </summary>
    private static string SyncResponse(string result, string content) =>
        "<espSyncAllResponse><MessageRef>4711</MessageRef><MessageDateTime>2026-12-01T10:00:00</MessageDateTime>" +
        $"<RequestResult>{result}</RequestResult>{content}</espSyncAllResponse>";

    [Fact]
    public void ImportTakesTheUsersRisksAndFacilitiesOfTheSyncData()
    {
        var (summary, messages) = Run(SyncResponse("pass",
            "<DeviceUsers><User><espUserID>1001</espUserID><ScreenerId>jsmith</ScreenerId></User></DeviceUsers>" +
            "<RiskFactors><RiskFactor><RiskFactorId>R7</RiskFactorId><RiskFactorValue>Family history</RiskFactorValue></RiskFactor></RiskFactors>" +
            "<SiteFacilityData><Facility><FacilityID>F1</FacilityID><FacilityName>Maternity</FacilityName><FacilityType>Inpatient</FacilityType></Facility></SiteFacilityData>"));

        Assert.True(EspDataExchangeSummary.Ok.Equals(summary), $"{summary}\n" + string.Join("\n", messages));
        Assert.Contains(_fixture.Get<ILoadUserListService>().Load(false), u => u.LoginId == "1001");
        Assert.Contains(_fixture.Get<ILoadRiskIndicatorListService>().Load(true), r => r.RiskIndicator.Code == "R7");
        Assert.Contains(_fixture.Get<ILoadFacilityListService>().Load(true), f => f.Name == "Maternity");
    }

    [Fact]
    public void ASyncWithoutFacilityDataLeavesTheFacilitiesActive()
    {
        Run(SyncResponse("pass",
            "<SiteFacilityData><Facility><FacilityID>F1</FacilityID><FacilityName>Maternity</FacilityName><FacilityType>Inpatient</FacilityType></Facility></SiteFacilityData>"));

        // The second sync carries no facility section at all, which must not deactivate the
        // facility imported by the first sync.
        var (_, messages) = Run(SyncResponse("pass", string.Empty));

        Assert.True(_fixture.Get<ILoadFacilityListService>().Load(true).Any(f => f.Name == "Maternity"), string.Join("\n", messages));
    }

    [Fact]
    public void ARefusedSyncIsRecordedWithItsReasonAndImportsNothing()
    {
        // A "fail" result must surface its failure reason in a BadConfiguration message.
        var (summary, messages) = Run(SyncResponse("fail", "<FailureReason>Unknown site</FailureReason>"));

        Assert.Equal(EspDataExchangeSummary.WithErrors, summary);
        Assert.Contains(messages, m => m.StartsWith(nameof(EspDataExchangeMessageCategory.BadConfiguration)) && m.Contains("Unknown site"));
    }

    [Fact]
    public void AMalformedSyncFileFailsTheExchange()
    {
        // MessageRef is never closed, so the XML is not well formed and the exchange must end with
        // errors.
        var (summary, messages) = Run("<espSyncAllResponse><MessageRef>4711</espSyncAllResponse>");

        Assert.Equal(EspDataExchangeSummary.WithErrors, summary);
        Assert.Contains(messages, m => m.StartsWith(nameof(EspDataExchangeMessageCategory.Error)));
    }
}
