using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Modules.PatientManagement.Models.Config;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.ContactTypes;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using Xunit;

namespace QuareVel.Modules.Tests;

/// <summary>
/// The patient modules. Their list view models derive from a base whose members name WPF types, so
/// under Mono only the rules of their item models run: the patient settings as the settings view
/// model builds them from the registered services, and the demographics form's item as its view
/// model makes it.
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

    [Fact]
    public void AFieldTurnedOffAndOnAgainStillReportsItsClearedMandatoryGroup()
    {
        // A field row as the settings view model builds it from a field saved as mandatory.
        var field = new PatientSettingsViewField { Value = PatientFieldNumber.PatientContactLastName, Name = "Last name", IsActive = true,
            IsInMandatoryGroup1 = true, IsInMandatoryGroup2 = false, IsInMandatoryGroup3 = false, IsInQrCode = false, OrderNumber = 0 };

        field.IsActive.Value = false;
        field.IsActive.Value = true;

        Assert.False(field.IsInMandatoryGroup1);
        Assert.True(field.IsChanged);
    }

    [Fact]
    public void AMandatoryGroupTickedAndUntickedOnAnInactiveFieldLeavesItActiveAndChanged()
    {
        // A field row as the settings view model builds it from a field saved as inactive.
        var field = new PatientSettingsViewField { Value = PatientFieldNumber.PatientContactLastName, Name = "Last name", IsActive = false,
            IsInMandatoryGroup1 = false, IsInMandatoryGroup2 = false, IsInMandatoryGroup3 = false, IsInQrCode = false, OrderNumber = 0 };

        field.IsInMandatoryGroup1.Value = true;
        field.IsInMandatoryGroup1.Value = false;

        Assert.True(field.IsActive);
        Assert.True(field.IsChanged);
    }

    /// <summary>
    /// A new patient's item as the form's InitializeAsync makes it (the view model can't load under
    /// Mono), after the patient settings saved the fields they offer with these made required.
    /// </summary>
    private static async Task<PatientDemographicsViewItemModel> NewPatientItem(ModulesFixture fixture, params PatientFieldNumber[] requiredFields)
    {
        var offered = fixture.Get<IProvideConfigurablePatientFieldsService>().GetTrackingPatientFields().Entity;
        foreach (var fieldNumber in requiredFields)
        {
            offered.FieldConfigurations.Single(f => f.FieldNumber == fieldNumber).FieldPresence = FieldPresenceType.Mandatory;
        }
        fixture.Get<ISaveConfigurationService<TrackingPatientFieldConfigurationSet>>().Save(new() { FieldConfigurationSetSignature = offered.FieldConfigurationSetSignature, FieldConfigurations = offered.FieldConfigurations });

        Assert.True((await fixture.Get<ILoadDtoContactTypeService>().LoadAsync(true, CancellationToken.None)).IsOperationSuccessful);
        var fields = fixture.Get<IProvideConfigurablePatientFieldsService>().GetTrackingPatientFields().Entity.FieldConfigurations;
        return new PatientDemographicsViewItemModel(fixture.Get<ITypeResolverService>().Resolve<IMedicalRecordNumberInformationService>(),
            fixture.Get<IProvideDateTimeInformation>(), new TrackingPatientFieldConfigurationSet { FieldConfigurations = fields }, [], [], [], []);
    }

    [Fact]
    public async Task ANewPatientWithTheLastNameTheSettingsRequireCanBeSavedOnTheFactoryDefaultFields()
    {
        using var fixture = ModulesFixture.Create();
        var item = await NewPatientItem(fixture, PatientFieldNumber.PatientContactLastName);
        item.PatientContactLastName.Value = "Nowak";
        _ = item[nameof(item.PatientContactLastName)];
        // The form offers to save a changed item whose error summary is empty.
        Assert.True(item.IsChanged);
        Assert.Equal("", item.Error);
        item.PatientContactLastName.Value = "";
        _ = item[nameof(item.PatientContactLastName)];
        Assert.NotEqual("", item.Error);
    }

    [Fact]
    public async Task ARequiredFieldWithNoInputOnTheFormDoesNotBlockTheSave()
    {
        using var fixture = ModulesFixture.Create();
        // The form holds no patient address; the mother's e-mail and external identifier have inputs of other names.
        var item = await NewPatientItem(fixture, PatientFieldNumber.PatientContactPrimaryAddressZip, PatientFieldNumber.MotherContactEMail1, PatientFieldNumber.MotherContactExternalIdentifier);
        item.MotherContactMotherId.Value = "M-1";
        _ = item[nameof(item.MotherContactMotherId)];
        Assert.NotEqual("", item.Error);
        item.MotherContactEmail1.Value = "mother@example.org";
        _ = item[nameof(item.MotherContactEmail1)];
        Assert.Equal("", item.Error);
    }
}
