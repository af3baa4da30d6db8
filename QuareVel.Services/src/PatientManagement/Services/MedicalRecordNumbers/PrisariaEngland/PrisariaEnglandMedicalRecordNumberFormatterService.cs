/*
 * Formats and normalizes ten-digit record numbers for the PrisariaEngland type; Format zero-pads a
 * ten-digit value without separators, and Normalize defers to the shared helper.
 */
using System.Text.RegularExpressions;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using System;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.PrisariaEngland
{
    internal class PrisariaEnglandMedicalRecordNumberFormatterService : IMedicalRecordNumberFormatterService
    {
        /// <summary>
        /// Unanchored, so any run of ten consecutive digits satisfies IsMatch; the same string is
        /// handed out as the mask, with no spaces between groups.
        /// </summary>
        private const string Mask = @"\d{3}\d{3}\d{4}";
        public MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType => MedicalRecordNumberTypeMaskType.Checkdigit;
        public string MedicalRecordNumberMask => Mask;
        public string Format(string mrn)
        {
            if (string.IsNullOrEmpty(mrn))
            {
                return mrn;
            }

            string pattern = Mask;
            var regex = new Regex(pattern);

            if (regex.IsMatch(mrn))
            {
                if (UInt64.TryParse(mrn, out ulong number))
                {
                    // Restores leading zeros dropped by parsing, e.g. "0123456789" parses to
                    // 123456789 and comes back as "0123456789".
                    return string.Format("{0:0000000000}", number);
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
            return MedicalRecordNumberHelper.Normalize(mrn, MedicalRecordTypes.PrisariaEngland);
        }
    }
}
