/*
 * Formats and normalizes eleven-digit Turkey record numbers: Format zero-pads a numeric value to
 * eleven digits, and Normalize defers to the shared helper.
 */
using System;
using System.Text.RegularExpressions;

using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Turkey
{
    internal class TurkeyMedicalRecordNumberFormatterService : IMedicalRecordNumberFormatterService
    {
        /// <summary>
        /// Unanchored, so any eleven consecutive digits satisfy IsMatch; this same pattern is also
        /// reported as the mask.
        /// </summary>
        private const string MaskRegex = @"\d{11}";
        public MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType => MedicalRecordNumberTypeMaskType.Checkdigit;
        public string MedicalRecordNumberMask => MaskRegex;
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
                    // Restores leading zeros lost in parsing, e.g. "01234567895" parses to
                    // 1234567895 and returns as "01234567895"; longer numbers keep all their
                    // digits.
                    return string.Format("{0:00000000000}", number);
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
            return MedicalRecordNumberHelper.Normalize(mrn, MedicalRecordTypes.Turkey);
        }
    }
}
