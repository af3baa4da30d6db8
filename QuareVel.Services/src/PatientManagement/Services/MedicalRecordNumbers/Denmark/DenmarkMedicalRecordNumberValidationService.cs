/*
 * Validates Danish ten-digit numbers by reading a birth date from the first six digits, choosing
 * its century from the seventh digit, and checking the date with the calendar service. A weighted
 * mod-11 checksum follows only when the configuration's Severity flag is set.
 */
using System;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Denmark
{
    internal class DenmarkMedicalRecordNumberValidationService :
        IMedicalRecordNumberValidationService
    {
    #region Non-public members

        /// <summary>
        /// One weight per digit of the ten-digit number, passed with modulus 11 to the shared
        /// checksum helper.
        /// </summary>
        private static readonly int[] DanishWeights =
        {
            4, 3, 2, 7, 6, 5, 4, 3, 2, 1
        };


        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        private readonly Lazy<bool> _lazyDoDeepCheck;

    #endregion

    #region Public members

        public DenmarkMedicalRecordNumberValidationService(ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationService, IProvideDateTimeInformation dateTimeInformationService)
        {
            if(medicalRecordNumberConfigurationService is null)
                throw new ArgumentNullException(nameof(medicalRecordNumberConfigurationService));

            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            // The configuration is loaded here, at construction; only the read of Severity is
            // deferred.
            var configuration = medicalRecordNumberConfigurationService.Load();
            _lazyDoDeepCheck = new Lazy<bool>(() => configuration.Severity);
        }

    #endregion

    #region Implementation of _IMedicalRecordNumberValidationService

        /// <summary>
        /// <see cref="https://en.wikipedia.org/wiki/Personal_identification_number_(Denmark)"/>
        /// </summary>
        public bool IsValid(string medicalRecordNumber)
        {
            if (!MedicalRecordNumberHelper.GetDigits(medicalRecordNumber, MedicalRecordNumberHelper.HyphensAndSpace, out var digits))
                return false;

            // Exactly ten digits are required before any position is indexed below.
            if (digits is not { Length: 10 })
                return false;

            var dd = 10 * digits[0] + digits[1];
            var mm = 10 * digits[2] + digits[3];
            var yy = 10 * digits[4] + digits[5];
            // The seventh digit, the first of the four sequence digits, selects the century in the
            // switch below.
            var sequenceNumber = digits[6];

            {
                // Example: "0101451234" gives dd 1, mm 1, yy 45 and sequence digit 1, so the year
                // is 1945. With sequence digit 5 and yy 45 the year becomes 2045, and with yy 60
                // it becomes 1860.
                var century = sequenceNumber switch
                {
                    0 or 1 or 2 or 3 => 1900, // 00-99
                    4 or 9 => yy <= 36 ? 2000 : 1900, // 00-36
                    _ => yy <= 57 ? 2000 : 1800, // 37-99 / 58-99
                };

                yy += century;
            }

            // Impossible dates such as 31 February fail here, before the checksum is considered.
            if (!_dateTimeInformationService.IsGregorianDateValid(yy, mm, dd))
                return false;

            if (!_lazyDoDeepCheck.Value)
                return true;
            // Carefull deep check done here when enabled
            return MedicalRecordNumberHelper.VerifyChecksum(digits, DanishWeights, 11);
        }

    #endregion
    }
}
