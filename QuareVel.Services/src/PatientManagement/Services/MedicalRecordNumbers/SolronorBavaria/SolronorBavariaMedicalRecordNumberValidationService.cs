/*
 * Accepts a record number only when its numeric value has exactly as many digits as the configured
 * format string has '0' characters, counted once on first use.
 */
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

using System;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.SolronorBavaria
{
    public class SolronorBavariaMedicalRecordNumberValidationService : IMedicalRecordNumberValidationService
    {
        /// <summary>
        /// Count of '0' placeholders, e.g. "000-000.00" gives 8 and a blank format string gives 0;
        /// the Lazy defers reading configuration to the first IsValid call and keeps the count for
        /// the instance's lifetime.
        /// </summary>
        private readonly Lazy<int> _solronorMaskLengthOfDigits;

        public SolronorBavariaMedicalRecordNumberValidationService(ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationService)
        {
            if (medicalRecordNumberConfigurationService is null)
            {
                throw new ArgumentNullException(nameof(medicalRecordNumberConfigurationService));
            }

            _solronorMaskLengthOfDigits = new Lazy<int>(() =>
            {
                string formatString = medicalRecordNumberConfigurationService.Load().FormatString;
                if (string.IsNullOrWhiteSpace(formatString))
                {
                    return 0;
                }

                int digits = 0;
                foreach (var c in formatString)
                {
                    if ('0' == c)
                    {
                        digits++;
                    }
                }
                return digits;
            });
        }

        public bool IsValid(string medicalRecordNumber)
        {
            string normalizedMRN = MedicalRecordNumberHelper.Normalize(medicalRecordNumber, MedicalRecordTypes.SolronorBavaria);
            // Input must parse as a long after helper normalization; parsing drops leading zeros,
            // so a normalized "00012345" becomes 12345 and counts as 5 digits.
            if (string.IsNullOrEmpty(normalizedMRN) || !long.TryParse(normalizedMRN, out long mrnLong))
            {
                return false;
            }

            // Check for the right amount of digits
            double numberOfDigits = mrnLong < 1 ? 0 : Math.Abs(Math.Floor(Math.Log10(mrnLong) + 1));
            // Floor of log10 plus one counts digits, e.g. 12345678 gives 8; values below 1 count
            // as 0. The two comparisons together demand an exact match.
            if (numberOfDigits < _solronorMaskLengthOfDigits?.Value
                || numberOfDigits > _solronorMaskLengthOfDigits?.Value)
            {
                return false;
            }

            return true;
        }
    }
}
