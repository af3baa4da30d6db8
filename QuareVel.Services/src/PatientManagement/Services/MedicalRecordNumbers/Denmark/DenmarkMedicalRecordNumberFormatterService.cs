/*
 * Formats Danish ten-digit numbers as six digits, a hyphen and four digits, and delegates
 * normalization to the shared helper with the Danish type.
 */
using System;
using System.Text.RegularExpressions;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Denmark
{
    internal class DenmarkMedicalRecordNumberFormatterService :
        IMedicalRecordNumberFormatterService
    {
    #region Implementation of _IMedicalRecordNumberFormatterService

        /// <inheritdoc />
        public MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType => MedicalRecordNumberTypeMaskType.FixedMask;

        /// <inheritdoc />
        public string MedicalRecordNumberMask => @"\d{6}-\d{4}";

        /// <inheritdoc />
        public string Format(string mrn)
        {
            if (string.IsNullOrEmpty(mrn))
            {
                return mrn;
            }

            // The pattern is not anchored, so it matches any text containing ten consecutive
            // digits; the ulong parse below then rejects text that has other characters.
            const string Source = @"\d{6}\d{4}";
            var regex = new Regex(Source);
            var isMatch = regex.IsMatch(mrn);

            if (isMatch)
            {
                if (ulong.TryParse(mrn, out var number))
                {
                    // The zero-padded format restores leading zeros lost in parsing: "0101451234"
                    // parses to 101451234 and prints as "010145-1234".
                    return $"{number:000000-0000}";
                }

                return mrn;
            }

            return mrn;
        }

        /// <inheritdoc />
        public string Normalize(string mrn)
        {
            return MedicalRecordNumberHelper.Normalize(mrn, MedicalRecordTypes.CprDk);
        }

    #endregion
    }
}
