/*
 * Checks an eleven-digit number whose last two digits are check digits computed from the first
 * nine with alternating weights 3 and 1. Any other length, null, empty, or a string with signs,
 * spaces or letters is invalid.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Turkey
{
    internal class TurkeyMedicalRecordNumberValidationService : IMedicalRecordNumberValidationService
    {
        [ExcludeFromCodeCoverage]
        public bool IsValid(string medicalRecordNumber)
        {
            bool valid = false;

            if (string.IsNullOrEmpty(medicalRecordNumber))
            {
                return false;
            }
            else if (medicalRecordNumber.Length == 11)
            {
                if (!Int64.TryParse(medicalRecordNumber, NumberStyles.None, CultureInfo.InvariantCulture, out Int64 n))
                {
                    return false;
                }

                // n1 is consumed digit by digit, while n2 keeps the nine-digit prefix for the
                // final comparison.
                Int64 n1 = n / 100;
                Int64 n2 = n / 100;
                Int64 d3 = (n1 % 10);

                n1 = n1 / 10;
                Int64 d2 = (n1 % 10);

                n1 = n1 / 10;
                Int64 d1 = (n1 % 10);

                n1 = n1 / 10;
                Int64 d6 = (n1 % 10);

                n1 = n1 / 10;
                Int64 d5 = (n1 % 10);

                n1 = n1 / 10;
                Int64 d4 = (n1 % 10);

                n1 = n1 / 10;
                Int64 d9 = (n1 % 10);

                n1 = n1 / 10;
                Int64 d8 = (n1 % 10);

                n1 = n1 / 10;
                Int64 d7 = (n1 % 10);

                // Read right to left, the prefix yields d3,d2,d1,d6,d5,d4,d9,d8,d7, so odd-named
                // digits sit at odd positions from the left and get weight 3. Example: prefix
                // 123456789 gives r1 5, c1 5, then r2 0, c2 0, so 12345678950 is valid.
                Int64 r1 = (((d1 + d3 + d5 + d7 + d9) * 3) + d2 + d4 + d6 + d8) % 10;

                Int64 c1 = (10 - (r1)) % 10;

                Int64 r2 = (((d2 + d4 + d6 + d8 + c1) * 3) + d1 + d3 + d5 + d7 + d9) % 10;

                Int64 c2 = (10 - (r2)) % 10;

                valid = n2 * 100 + c1 * 10 + c2 == n;
            }

            return valid;
        }
    }
}
