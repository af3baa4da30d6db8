/*
 * Formats Georgian eleven-digit numbers in space-separated groups of two, three, three and three
 * digits, and delegates normalization to the shared helper with the Georgian type.
 */
using System;
using System.Text.RegularExpressions;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Georgia
{
    internal class GeorgiaRecordNumberFormatterService
        : IMedicalRecordNumberFormatterService
    {
    #region Implementation of _IMedicalRecordNumberFormatterService

        /// <inheritdoc />
        public MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType => MedicalRecordNumberTypeMaskType.FixedMask;

        /// <inheritdoc />
        public string MedicalRecordNumberMask => @"\d{2} \d{3} \d{3} \d{3}";

        /// <inheritdoc />
        public string Format(string mrn)
        {
            if (string.IsNullOrEmpty(mrn))
            {
                return mrn;
            }

            // The pattern is not anchored, so it matches any text holding eleven consecutive
            // digits. The ulong parse then rejects text with other characters, and that text is
            // returned unchanged.
            var source = @"\d{2}\d{3}\d{3}\d{3}";
            var regex = new Regex(source);
            var isMatch = regex.IsMatch(mrn);

            if (isMatch)
            {
                if (ulong.TryParse(mrn, out var number))
                {
                    // Spaces are literal in the format and zeros pad the number: "01234567890"
                    // parses to 1234567890 and prints as "01 234 567 890".
                    return $"{number:00 000 000 000}";
                }

                return mrn;
            }

            return mrn;
        }

        /// <inheritdoc />
        public string Normalize(string mrn)
        {
            return MedicalRecordNumberHelper.Normalize(mrn, MedicalRecordTypes.Georgia);
        }

    #endregion
    }
}
