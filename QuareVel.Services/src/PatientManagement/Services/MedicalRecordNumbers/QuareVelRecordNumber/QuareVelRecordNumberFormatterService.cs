/*
 * Formats and normalizes QuareVel record numbers: Format groups twelve digits into four blocks of
 * three, and Normalize hands off to the shared helper without any padding.
 */
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

using System;
using System.Text.RegularExpressions;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.QuareVelRecordNumber
{
    internal class QuareVelRecordNumberFormatterService : IMedicalRecordNumberFormatterService
    {
        /// <summary>
        /// Unanchored, so any twelve consecutive digits in the input satisfy IsMatch; the separate
        /// spaced string is the mask reported to callers.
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
                // Parsing rejects strings with letters or inner separators, which then come back
                // unchanged; on success, "012345678901" becomes "012 345 678 901".
                if (UInt64.TryParse(mrn, out ulong number))
                {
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
            return MedicalRecordNumberHelper.Normalize(mrn, MedicalRecordTypes.QuareVel);
        }
    }
}
