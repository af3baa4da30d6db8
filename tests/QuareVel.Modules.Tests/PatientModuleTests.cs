using QuareVel.ANNA.Modules.PatientManagement.Models.Config;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Model;
using Xunit;

namespace QuareVel.Modules.Tests;

/// <summary>
/// The patient modules. Their list view models derive from a base whose members name WPF types, so
/// under Mono only the rules of their item models run: the patient settings as the settings view
/// model builds them from the registered services.
/// </summary>
public sealed class PatientModuleTests : IDisposable
{
    private readonly ModulesFixture _fixture = ModulesFixture.Create(initialize: false);

    public void Dispose() => _fixture.Dispose();

    private PatientSettingsViewItemModel NewSettings() =>
        new(_fixture.Get<ITypeResolverService>(), _fixture.Get<IProvideDateTimeInformation>(), regionCode: null, mrnFormat: null, numberOfDigits: null,
            QrCodeFormatStringSeparator.Comma, minBarCodeNumberOfDigits: 8, maxBarCodeNumberOfDigits: 14, new Dictionary<MedicalRecordTypes, string>());

    [Fact]
    public void ThePatientIdRuleChecksTheRegionCodeAndTheDigitsOfTheCustomizableMask()
    {
        var settings = NewSettings();
        settings.PatientIdRule = MedicalRecordTypes.QuareVel;
        settings.PatientIdRegionCode = "7";
        _ = settings[nameof(settings.PatientIdRegionCode)];
        Assert.NotNull(settings.PatientIdRegionCode.ValidationError);
        settings.PatientIdRegionCode.Value = "07";
        _ = settings[nameof(settings.PatientIdRegionCode)];
        Assert.Null(settings.PatientIdRegionCode.ValidationError);

        settings.PatientIdRule = MedicalRecordTypes.SolronorBavaria;
        settings.PatientIdCustomizableFormat = "000-000";
        _ = settings[nameof(settings.PatientIdCustomizableFormat)];
        Assert.NotNull(settings.PatientIdCustomizableFormat.ValidationError);
        settings.PatientIdCustomizableFormat.Value = "0000-0000";
        _ = settings[nameof(settings.PatientIdCustomizableFormat)];
        Assert.Null(settings.PatientIdCustomizableFormat.ValidationError);
    }

    [Fact]
    public void AnInvalidMaskShowsItsErrorWithTheAllowedDigitsInTheItemsErrorSummary()
    {
        var settings = NewSettings();
        settings.PatientIdRule = MedicalRecordTypes.SolronorBavaria;
        settings.PatientIdCustomizableFormat = "000-000";

        _ = settings[nameof(settings.PatientIdCustomizableFormat)];

        // The settings list offers to save only an item whose error summary is empty.
        Assert.EndsWith(" 8 14", settings.PatientIdCustomizableFormat.ValidationError);
        Assert.Contains(settings.PatientIdCustomizableFormat.ValidationError, settings.Error);
    }
}
