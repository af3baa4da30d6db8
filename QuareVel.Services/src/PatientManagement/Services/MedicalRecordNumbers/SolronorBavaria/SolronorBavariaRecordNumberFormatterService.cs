/*
 * Formats SolronorBavaria numbers with a display mask taken from configuration. The configuration
 * and the derived .NET format string are both loaded lazily and cached per instance. Format
 * applies the mask only to input that parses as an unsigned 64-bit integer, and Normalize defers
 * to the shared helper.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

using System;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.SolronorBavaria
{
    public class SolronorBavariaRecordNumberFormatterService : IMedicalRecordNumberFormatterService
    {
        private readonly Lazy<MedicalRecordNumberConfiguration> _lazyMrnConfiguration;
        private readonly Lazy<string> _lazyDisplayFormat;

        public SolronorBavariaRecordNumberFormatterService(ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationService)
        {
            if (medicalRecordNumberConfigurationService is null)
            {
                throw new ArgumentNullException(nameof(medicalRecordNumberConfigurationService));
            }

            _lazyMrnConfiguration = new Lazy<MedicalRecordNumberConfiguration>(medicalRecordNumberConfigurationService.Load);
            // Escapes '-', '/', '.' and ' ' so the custom numeric format prints them literally;
            // unescaped, '.' would act as a decimal point. Mask "000-000.00" yields
            // "{0:000\-000\.00}", so 12345678 shows as "123-456.78".
            _lazyDisplayFormat = new Lazy<string>(() =>
            {
                return "{0:" + MedicalRecordNumberMask?.Replace("-", "\\-").Replace("/", "\\/").Replace(".", "\\.").Replace(" ", "\\ ") + "}";
            });
        }

        public MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType => MedicalRecordNumberTypeMaskType.String;

        public string MedicalRecordNumberMask => _lazyMrnConfiguration.Value?.FormatString;

        public string Format(string mrn)
        {
            if (string.IsNullOrEmpty(mrn))
            {
                return mrn;
            }

            // Non-numeric input, such as an already formatted "123-456.78", is returned unchanged.
            if (UInt64.TryParse(mrn, out ulong number))
            {
                mrn = string.Format(_lazyDisplayFormat.Value, number);
            }

            return mrn;
        }

        public string Normalize(string mrn)
        {
            return MedicalRecordNumberHelper.Normalize(mrn, MedicalRecordTypes.SolronorBavaria);
        }
    }
}
