/*
 * Registers the record-number services with the container through a single static Register call.
 * It adds a configuration service, an unkeyed default information service, and nine schemes, each
 * keyed by its MedicalRecordTypes value. Each scheme gets three keyed interface registrations
 * (formatter, validator, information), and its formatter and validator are registered again under
 * their own class types. Among the interface registrations, only the configuration service and the
 * default information service have no key. The class holds no state and only passes type pairs to
 * the supplied ITypeRegistrationService.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Services.MedicalRecordNumbers.Customizable;
using QuareVel.PatientManagement.Services.MedicalRecordNumbers.Georgia;
using QuareVel.PatientManagement.Services.MedicalRecordNumbers.Germany;
using QuareVel.PatientManagement.Services.MedicalRecordNumbers.None;
using QuareVel.PatientManagement.Services.MedicalRecordNumbers.QuareVelRecordNumber;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers
{
    /// <summary>
    /// Wires up the formatter, validation and information services for every record-number scheme.
    /// </summary>
    internal static class DependencyRegistrationMedicalRecordNumberServices
    {
        /// <summary>
        /// Each scheme registers a formatter, a validator and an information service keyed by its
        /// MedicalRecordTypes value, so callers resolve the implementation by scheme. The concrete
        /// formatter and validator are also registered under their own type so they can be resolved
        /// directly. Adding a scheme needs all five lines here, and its value may also need adding
        /// to the Normalize switch in MedicalRecordNumberHelper.
        /// </summary>
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // One configuration service per lifetime scope; it loads the configuration lazily on
            // first access.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberConfigurationService, MedicalRecordNumberConfigurationService>();

            // Default
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, MedicalRecordNumberInformationService>();
            // The None scheme gets the dummy formatter and validator.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberFormatterService, DummyMedicalRecordNumberFormatterService>(MedicalRecordTypes.None);
            // The None validator is keyed the same way as the None formatter above. None, like
            // every scheme key in this method, receives all three interface kinds, so no key here
            // lacks a formatter, validator or information service.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberValidationService, DummyMedicalRecordNumberValidationService>(MedicalRecordTypes.None);
            // This keyed None information service is a different class from the unkeyed
            // MedicalRecordNumberInformationService registered above. The keyed one is registered
            // for MedicalRecordTypes.None, and the default is the one registered without any key.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, NoneMedicalRecordNumberInformationService>(MedicalRecordTypes.None);

            // The dummy services are registered under their concrete types as well, matching the
            // pattern of the other schemes.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<DummyMedicalRecordNumberFormatterService,   DummyMedicalRecordNumberFormatterService>();
            // Only formatters and validators get these concrete-type registrations.
            // NoneMedicalRecordNumberInformationService, like every information service in this
            // method, is reachable only through its interface and key.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<DummyMedicalRecordNumberValidationService, DummyMedicalRecordNumberValidationService>();

            // Customizable
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberFormatterService, CustomizableRecordNumberFormatterService>(MedicalRecordTypes.CustomizableFormat);
            // The Customizable scheme is keyed by CustomizableFormat rather than a member named
            // after its namespace, so callers choosing this scheme must pass that enum value.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberValidationService, CustomizableMedicalRecordNumberValidationService>(MedicalRecordTypes.CustomizableFormat);
            // The information service for CustomizableFormat is registered only here, under the
            // interface and key, with no concrete-type line.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, CustomizableMedicalRecordNumberInformationService>(MedicalRecordTypes.CustomizableFormat);
            // The formatter class is CustomizableRecordNumberFormatterService, without the Medical
            // part used by the validator's name. Renaming either class means changing both its
            // keyed line and its concrete line.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<CustomizableRecordNumberFormatterService,       CustomizableRecordNumberFormatterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<CustomizableMedicalRecordNumberValidationService, CustomizableMedicalRecordNumberValidationService>();

            // Georgia
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberFormatterService, GeorgiaRecordNumberFormatterService>(MedicalRecordTypes.Georgia);
            // Georgia follows the same keyed pattern, using the MedicalRecordTypes.Georgia value
            // for formatter, validator and information alike.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberValidationService, GeorgiaMedicalRecordNumberValidationService>(MedicalRecordTypes.Georgia);
            // Georgia's information service is GeorgiaNationalIdInformationService, not a
            // MedicalRecordNumber-named class. Georgia is also absent from the Normalize switch,
            // so its numbers pass through unchanged.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, GeorgiaNationalIdInformationService>(MedicalRecordTypes.Georgia);
            // Georgia's formatter name also omits Medical, while its validator keeps it. The
            // information service, GeorgiaNationalIdInformationService, has no concrete
            // registration.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<GeorgiaRecordNumberFormatterService,       GeorgiaRecordNumberFormatterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<GeorgiaMedicalRecordNumberValidationService, GeorgiaMedicalRecordNumberValidationService>();

            // Germany
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberFormatterService, GermanyMedicalRecordNumberFormatterService>(MedicalRecordTypes.Germany);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberValidationService, GermanyMedicalRecordNumberValidationService>(MedicalRecordTypes.Germany);
            // Germany's three classes all use the MedicalRecordNumber naming and share the
            // MedicalRecordTypes.Germany key.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, GermanyMedicalRecordNumberInformationService>(MedicalRecordTypes.Germany);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<GermanyMedicalRecordNumberFormatterService,     GermanyMedicalRecordNumberFormatterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<GermanyMedicalRecordNumberValidationService,   GermanyMedicalRecordNumberValidationService>();

            // QuareVelRecordNumber
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberFormatterService,   QuareVelRecordNumberFormatterService>(MedicalRecordTypes.QuareVel);
            // Classes from the QuareVelRecordNumber namespace are keyed by
            // MedicalRecordTypes.QuareVel, a shorter name than the namespace. Their names use
            // RecordNumber without Medical.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberValidationService,  QuareVelRecordNumberValidationService>(MedicalRecordTypes.QuareVel);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, QuareVelRecordNumberInformationService>(MedicalRecordTypes.QuareVel);
            // The concrete formatter and validator lines for QuareVel mirror the keyed ones above,
            // so a class rename must touch both.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVelRecordNumberFormatterService,   QuareVelRecordNumberFormatterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVelRecordNumberValidationService, QuareVelRecordNumberValidationService>();

            // Denmark
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberFormatterService, Denmark.DenmarkMedicalRecordNumberFormatterService>(MedicalRecordTypes.CprDk);
            // From Denmark onward, scheme classes are written with a child-namespace prefix
            // (Denmark., PrisariaEngland., Turkey., SolronorBavaria.) instead of a using
            // directive. These names resolve because this class sits in their parent namespace.
            // Denmark's key is CprDk; no member named Denmark is used.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberValidationService, Denmark.DenmarkMedicalRecordNumberValidationService>(MedicalRecordTypes.CprDk);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, Denmark.DenmarkMedicalRecordNumberInformationService>(MedicalRecordTypes.CprDk);
            // The qualified names must match in the keyed and concrete lines, since each line
            // names the class on its own.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Denmark.DenmarkMedicalRecordNumberFormatterService,     Denmark.DenmarkMedicalRecordNumberFormatterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Denmark.DenmarkMedicalRecordNumberValidationService,   Denmark.DenmarkMedicalRecordNumberValidationService>();

            // PrisariaEngland
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberFormatterService, PrisariaEngland.PrisariaEnglandMedicalRecordNumberFormatterService>(MedicalRecordTypes.PrisariaEngland);
            // PrisariaEngland uses a key with the same name as its namespace,
            // MedicalRecordTypes.PrisariaEngland.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberValidationService, PrisariaEngland.PrisariaEnglandMedicalRecordNumberValidationService>(MedicalRecordTypes.PrisariaEngland);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, PrisariaEngland.PrisariaEnglandMedicalRecordNumberInformationService>(MedicalRecordTypes.PrisariaEngland);
            // As with the other schemes, only the formatter and validator get concrete-type
            // registrations.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<PrisariaEngland.PrisariaEnglandMedicalRecordNumberFormatterService,   PrisariaEngland.PrisariaEnglandMedicalRecordNumberFormatterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<PrisariaEngland.PrisariaEnglandMedicalRecordNumberValidationService, PrisariaEngland.PrisariaEnglandMedicalRecordNumberValidationService>();

            // Turkey
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberFormatterService, Turkey.TurkeyMedicalRecordNumberFormatterService>(MedicalRecordTypes.Turkey);
            // Turkey's formatter, validator and information service all share the
            // MedicalRecordTypes.Turkey key.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberValidationService, Turkey.TurkeyMedicalRecordNumberValidationService>(MedicalRecordTypes.Turkey);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, Turkey.TurkeyMedicalRecordNumberInformationService>(MedicalRecordTypes.Turkey);
            // The Turkey concrete lines follow the same two-line pattern as every other scheme.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Turkey.TurkeyMedicalRecordNumberFormatterService,     Turkey.TurkeyMedicalRecordNumberFormatterService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<Turkey.TurkeyMedicalRecordNumberValidationService,   Turkey.TurkeyMedicalRecordNumberValidationService>();

            // SolronorBavaria
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberFormatterService,   SolronorBavaria.SolronorBavariaRecordNumberFormatterService>(MedicalRecordTypes.SolronorBavaria);
            // The SolronorBavaria formatter class is SolronorBavariaRecordNumberFormatterService,
            // without Medical, while its validator and information service keep it.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberValidationService,  SolronorBavaria.SolronorBavariaMedicalRecordNumberValidationService>(MedicalRecordTypes.SolronorBavaria);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IMedicalRecordNumberInformationService, SolronorBavaria.SolronorBavariaMedicalRecordNumberInformationService>(MedicalRecordTypes.SolronorBavaria);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<SolronorBavaria.SolronorBavariaRecordNumberFormatterService,       SolronorBavaria.SolronorBavariaRecordNumberFormatterService>();
            // This is the final registration. Each MedicalRecordTypes value above appears exactly
            // once per interface, so a new scheme added after this point needs its own value
            // rather than reusing one of these nine.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<SolronorBavaria.SolronorBavariaMedicalRecordNumberValidationService, SolronorBavaria.SolronorBavariaMedicalRecordNumberValidationService>();
        }
    }
}
