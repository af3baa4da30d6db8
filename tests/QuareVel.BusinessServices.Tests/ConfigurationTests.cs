/*
 * Saves configuration objects through the per-type save services of a fresh fixture and reads them
 * back through the matching load services, checking that each stored value comes back. Every test
 * gets its own fixture, so a value seen before any save is the one the fixture starts with.
 * Personal settings take a different path: they travel inside a user record through the user save
 * and load services.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FeatureManagement;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using Xunit;

namespace QuareVel.BusinessServices.Tests;

/// <summary>System, feature, report, patient field and personal configurations, saved and loaded as the configuration screens do.</summary>
public sealed class ConfigurationTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so each test starts from its own
    /// fixture and Dispose releases it after that test.
    /// </summary>
    private readonly BusinessServicesFixture _fixture = BusinessServicesFixture.Create();

    public void Dispose() => _fixture.Dispose();

    /// <summary>
    /// Resolves the loader for the configuration type T at each call, and Save below does the same
    /// for the saver, so a load after a save reads what the saver stored.
    /// </summary>
    private T Load<T>() where T : class => _fixture.Get<ILoadConfigurationService<T>>().Load();

    private void Save<T>(T configuration) where T : class => _fixture.Get<ISaveConfigurationService<T>>().Save(configuration);

    [Fact]
    public void SystemFeatureAndReportConfigurationsAreSavedAndLoaded()
    {
        // Before anything is saved the language reads as "en", the value the fresh fixture starts
        // with.
        Assert.Equal("en", Load<CommonSystemConfiguration>().SystemLanguage);

        Save(new CommonSystemConfiguration { SystemLanguage = "de" });
        Save(new FeatureConfiguration { IsAbrScreeningEnabled = true, IsTeoaeScreeningEnabled = false });
        Save(new ReportConfiguration { ReportAddress = "Ward 3", DisplayQrcode = true });

        Assert.Equal("de", Load<CommonSystemConfiguration>().SystemLanguage);
        // Each property is read through its own Load call, and both must come from the one stored
        // feature configuration.
        Assert.Equal((true, false), (Load<FeatureConfiguration>().IsAbrScreeningEnabled, Load<FeatureConfiguration>().IsTeoaeScreeningEnabled));
        Assert.Equal(("Ward 3", true), (Load<ReportConfiguration>().ReportAddress, Load<ReportConfiguration>().DisplayQrcode));
    }

    [Fact]
    public void MessagingNotificationConfigurationKeepsTheDataExchangeFavoritesApart()
    {
        Save(new DataExchangeFavoriteSystemConfiguration { MaxMainMenuFavoritesCount = 7 });
        Save(new MessagingNotificationSystemConfiguration { NotificationFlyoutDisplayDuration = 2000 });

        // Two distinct configuration types saved one after the other must each keep their own
        // value: 7 favourites and a display duration of 2000.
        Assert.Equal((7, 2000), (Load<DataExchangeFavoriteSystemConfiguration>().MaxMainMenuFavoritesCount, Load<MessagingNotificationSystemConfiguration>().NotificationFlyoutDisplayDuration));
    }

    [Fact]
    public void PatientFieldConfigurationKeepsItsMandatoryFields()
    {
        Save(new TrackingPatientFieldConfigurationSet
        {
            FieldConfigurationSetSignature = Signatures.FactoryDefaultSettings,
            FieldConfigurations = new[]
            {
                new FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup> { FieldNumber = PatientFieldNumber.PatientContactLastName, FieldNumberGroup = PatientFieldNumberGroup.Patient, FieldPresence = FieldPresenceType.Mandatory },
                new FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup> { FieldNumber = PatientFieldNumber.PatientContactDateOfBirth, FieldNumberGroup = PatientFieldNumberGroup.Patient, FieldPresence = FieldPresenceType.Optional }
            }
        });

        // ToDictionary throws on a repeated field number, so the loaded set must hold each field
        // once; the lookup then checks presence per field rather than by position.
        var fields = Load<TrackingPatientFieldConfigurationSet>().FieldConfigurations.ToDictionary(f => f.FieldNumber, f => f.FieldPresence);
        Assert.Equal(FieldPresenceType.Mandatory, fields[PatientFieldNumber.PatientContactLastName]);
        Assert.Equal(FieldPresenceType.Optional, fields[PatientFieldNumber.PatientContactDateOfBirth]);
    }

    [Fact]
    public void PersonalSettingsAreKeptWithTheUser()
    {
        var user = _fixture.AddUser("anna", "secret", _fixture.AddProfile("Screeners").Id);
        user.SettingsBlob = "{\"PatientSelectLinkedTests\":false}";
        // The user is changed in memory first: the settings string is set and the password cleared
        // before the update.
        user.Password = null;

        Assert.True(_fixture.Get<ISaveUserService>().UpdateUser(user).Success);

        // The settings string must come back unchanged after the update and a reload by the user's
        // id.
        Assert.Equal(user.SettingsBlob, _fixture.Get<ILoadUserListService>().LoadByIds(new[] { user.Id }).Entities.Single().SettingsBlob);
    }
}
