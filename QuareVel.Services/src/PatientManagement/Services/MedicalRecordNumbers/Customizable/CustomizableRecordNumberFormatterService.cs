/*
 * Formats numeric medical record numbers with a mask read from configuration. The configuration is
 * loaded on first use of the mask. That mask is turned once into a composite format string, which
 * Format applies to the parsed number.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Customizable
{
    internal class CustomizableRecordNumberFormatterService
        : IMedicalRecordNumberFormatterService
    {
    #region Non-public members

        private readonly Lazy<MedicalRecordNumberConfiguration> _lazyMrnConfiguration;

        private readonly Lazy<string> _lazyDisplayFormat;

    #endregion

    #region Public members

        public CustomizableRecordNumberFormatterService(ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationService)
        {
            if(medicalRecordNumberConfigurationService is null)
                throw new ArgumentNullException(nameof(medicalRecordNumberConfigurationService));

            // Load is deferred until MedicalRecordNumberMask is first read, either directly or
            // through Format, and the result is then kept for the life of this instance.
            _lazyMrnConfiguration = new Lazy<MedicalRecordNumberConfiguration>(medicalRecordNumberConfigurationService.Load);

            // Backslashes make hyphen, slash, period and space literal in a custom numeric format.
            // For example, mask "000.000" becomes "{0:000\.000}", so the period is not read as a
            // decimal point. A null mask gives "{0:}".
            _lazyDisplayFormat = new Lazy<string>(() => "{0:" + MedicalRecordNumberMask?.Replace("-", "\\-").Replace("/", "\\/").Replace(".", "\\.").Replace(" ", "\\ ") + "}");
        }

    #endregion

    #region Implementation of _IMedicalRecordNumberFormatterService

        /// <inheritdoc />
        public MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType => MedicalRecordNumberTypeMaskType.CustomMask;

        /// <inheritdoc />
        public string MedicalRecordNumberMask => _lazyMrnConfiguration.Value?.FormatString;

        /// <inheritdoc />
        public string Format(string mrn)
        {
            if (string.IsNullOrEmpty(mrn))
            {
                return mrn;
            }

            // Only input that parses as an unsigned 64-bit integer is masked; any other text, such
            // as an already formatted number, is returned as given.
            if (ulong.TryParse(mrn, out var number))
            {
                mrn = string.Format(_lazyDisplayFormat.Value, number);
            }
             
            return mrn;
        }

        /// <inheritdoc />
        public string Normalize(string mrn)
        {
            return MedicalRecordNumberHelper.Normalize(mrn, MedicalRecordTypes.CustomizableFormat);
        }

    #endregion
    }
}
