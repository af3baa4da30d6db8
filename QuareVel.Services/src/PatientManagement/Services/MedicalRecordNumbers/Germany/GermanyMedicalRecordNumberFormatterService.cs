/*
 * Formats and normalizes twelve-digit record numbers: Format groups a numeric value into four
 * blocks of three digits, and Normalize left-pads the shared helper's result with zeros to twelve
 * characters.
 */
using System;
using System.Text.RegularExpressions;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Germany
{
    internal class GermanyMedicalRecordNumberFormatterService : IMedicalRecordNumberFormatterService
    {
        /// <summary>
        /// Unanchored, so IsMatch succeeds whenever any twelve consecutive digits appear anywhere
        /// in the input.
        /// </summary>
        private const string MaskRegex = @"\d{3}\d{3}\d{3}\d{3}";
        public MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType => MedicalRecordNumberTypeMaskType.Checkdigit;
        public string MedicalRecordNumberMask => "\\d{3} \\d{3} \\d{3} \\d{3}";
        public string Format(string mrn)
        {
            if (string.IsNullOrEmpty(mrn))
            {
                return mrn;
            }

            string pattern = MaskRegex;
            var regex = new Regex(pattern);

            if (regex.IsMatch(mrn))
            {
                if (UInt64.TryParse(mrn, out ulong number))
                {
                    // Only reached when the whole string parses; twelve zero placeholders keep
                    // leading zeros, so "000123456789" becomes "000 123 456 789".
                    return string.Format("{0:000 000 000 000}", number);
                }
                else
                {
                    return mrn;
                }
            }
            else
            {
                return mrn;
            }
        }
        public string Normalize(string mrn)
        {
            string result = MedicalRecordNumberHelper.Normalize(mrn, MedicalRecordTypes.Germany);

            const int MaxLength = 12;
            int length = result?.Length ?? 0;
            // Shorter results are zero-padded, e.g. "12345" becomes "000000012345"; longer ones
            // are kept as they are, and a null result stays null.
            if (length < MaxLength)
            {
                // no propper data checking for real mrn/id stuff
                result = result?.PadLeft(MaxLength, '0');
            }

            return result;
        }
    }
}
