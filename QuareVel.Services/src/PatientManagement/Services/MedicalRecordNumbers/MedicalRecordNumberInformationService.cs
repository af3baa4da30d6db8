/*
 * Picks the formatter and validator for the configured record type at runtime. Both service
 * properties are backed by Lazy values whose factories read one shared, lazily loaded
 * configuration, so nothing is loaded or resolved until a property is first read. Each factory
 * asks the type resolver for a registration keyed by the configured MedicalRecordType and falls
 * back to the registration keyed by MedicalRecordTypes.None.
 */
using System;

using QuareVel.IoC.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers
{
    internal class MedicalRecordNumberInformationService : IMedicalRecordNumberInformationService
    {
        private readonly ITypeResolverService _typeResolverService;
        private readonly Lazy<IMedicalRecordNumberFormatterService> _lazyMedicalRecordNumberFormatterService;
        private readonly Lazy<IMedicalRecordNumberValidationService> _lazyMedicalRecordNumberValidationService;
        /// <summary>
        /// Shared by both factories, so the configuration's Load runs at most once per instance and
        /// a later configuration change is not seen.
        /// </summary>
        private readonly Lazy<MedicalRecordNumberConfiguration> _lazyMedicalRecordNumberConfiguration;

        #region ctor

        public MedicalRecordNumberInformationService(ITypeResolverService typeResolverService,
            ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));

            if (medicalRecordNumberConfigurationService == null)
            {
                throw new ArgumentNullException(nameof(medicalRecordNumberConfigurationService));
            }

            // Passing the method group defers Load to first use, so construction cannot fail
            // because of configuration; with the default thread-safe mode, an exception thrown by
            // a factory is cached and rethrown on every later read.
            _lazyMedicalRecordNumberConfiguration = new Lazy<MedicalRecordNumberConfiguration>(medicalRecordNumberConfigurationService.Load);
            _lazyMedicalRecordNumberFormatterService = new Lazy<IMedicalRecordNumberFormatterService>(LoadMedicalNumberFormatterService);
            _lazyMedicalRecordNumberValidationService = new Lazy<IMedicalRecordNumberValidationService>(LoadMedicalRecordNumberValidationService);
        }
        #endregion

        #region Properties
        public IMedicalRecordNumberFormatterService MedicalRecordNumberFormatterService => _lazyMedicalRecordNumberFormatterService.Value;

        public IMedicalRecordNumberValidationService MedicalRecordNumberValidationService => _lazyMedicalRecordNumberValidationService.Value;
        #endregion

        #region LoadMedicalNumberFormatterService
        private IMedicalRecordNumberFormatterService LoadMedicalNumberFormatterService()
        {
            IMedicalRecordNumberFormatterService medicalRecordNumberFormatterService = null;
            // The keyed lookup is checked first, so an unregistered record type takes the fallback
            // path rather than being resolved directly.
            if (_typeResolverService.IsResolvable<IMedicalRecordNumberFormatterService>(_lazyMedicalRecordNumberConfiguration.Value.MedicalRecordType))
            {
                medicalRecordNumberFormatterService = _typeResolverService.Resolve<IMedicalRecordNumberFormatterService>(_lazyMedicalRecordNumberConfiguration.Value.MedicalRecordType);
            }

            // Also replaces a null returned by the keyed Resolve; the None registration is the
            // last resort and its result is returned as is.
            medicalRecordNumberFormatterService ??= _typeResolverService.Resolve<IMedicalRecordNumberFormatterService>(MedicalRecordTypes.None);
            return medicalRecordNumberFormatterService;
        }
        #endregion

        #region LoadMedicalRecordNumberValidationService
        private IMedicalRecordNumberValidationService LoadMedicalRecordNumberValidationService()
        {
            IMedicalRecordNumberValidationService medicalRecordNumberValidationService = null;
            // Same lookup-then-fallback order as the formatter factory, driven by the same
            // configured record type.
            if (_typeResolverService.IsResolvable<IMedicalRecordNumberValidationService>(_lazyMedicalRecordNumberConfiguration.Value.MedicalRecordType))
            {
                medicalRecordNumberValidationService = _typeResolverService.Resolve<IMedicalRecordNumberValidationService>(_lazyMedicalRecordNumberConfiguration.Value.MedicalRecordType);
            }

            medicalRecordNumberValidationService ??= _typeResolverService.Resolve<IMedicalRecordNumberValidationService>(MedicalRecordTypes.None);
            return medicalRecordNumberValidationService;
        }
        #endregion
    }
}
