/*
 * Validates a German twelve-digit number in two stages. First, a weighted mod-10 checksum runs
 * over all twelve digits. Second, a two-digit check code is carried in the second digit and in one
 * position chosen by that digit. Private helpers extract the digits, skipping spaces and dash
 * characters, and compute the weighted sums.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.Germany
{
    /// <summary>
    /// German Specific.
    /// </summary>
    internal class GermanyMedicalRecordNumberValidationService :
        IMedicalRecordNumberValidationService
    {
    #region Non-public members

        /// <summary>
        /// Space, the ASCII hyphen and Unicode hyphen and dash variants are skipped during digit
        /// extraction; every other non-digit makes the number invalid.
        /// </summary>
        private static readonly char[] HyphensAndSpace =
        {
            ' ', '-', '‐', '‑', '‒', '–'
        };

        /// <summary>
        /// There are twelve weights, so VerifyChecksum accepts only numbers with exactly twelve
        /// digits whose alternating 3,1 weighted sum is divisible by 10.
        /// </summary>
        private static readonly int[] GermanWeights =
        {
            3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1
        };

    #endregion

    #region Implementation of _IMedicalRecordNumberValidationService

        /// <inheritdoc />
        public bool IsValid(string medicalRecordNumber)
        {
            if (!VerifyChecksum(medicalRecordNumber, GermanWeights, 10, out var digits))
                return false;

            if (digits == null)
                return false;

            // Part 1: general first digit
            if (digits[0] != 0)
                return false;

            // Part 2: check digits

            // Omitted digit.
            var omitted = 2 + digits[1] % 9;

            // Multipliers.
            var mult = new int[12];
            var tempMult = 1; // starting with "1"
            // Positions 2 to 10, except the omitted one, get alternating weights 1,3,1,3.
            // Positions 0, 1 and 11 and the omitted position keep weight 0, so they do not enter
            // the sum. The omitted position is 2 plus digits[1] mod 9, so it lies between 2 and
            // 10.
            for (var j = 2; j < 11; j++)
            {
                if (j != omitted)
                {
                    mult[j] = tempMult;
                    tempMult = tempMult == 3 ? 1 : 3; // multipliers are 1/3/1/3/...
                }
            }

            var sum = WeightedSum(digits, mult);

            // The product always lies between 10 and 99. Example: digits[1] of 5 makes position 7
            // the omitted one. A sum of 134 gives 134 % 90 + 10 = 54, so digits[1] must be 5 and
            // digits[7] must be 4.
            var product = sum % 90 + 10;
            var tensDigit = product / 10;
            var unitsDigit = product % 10;

            if (digits[omitted] != unitsDigit)
            {
                return false; // 1. checksum failed
            }

            if (digits[1] != tensDigit)
            {
                return false; // 2. checksum failed
            }

            return true;
        }

    #endregion

    #region Non-public members

        private static bool VerifyChecksum(string medicalRecordNumber, int[] weights, int modulo, out int[] digits)
        {
            return GetDigits(medicalRecordNumber, HyphensAndSpace, out digits) && VerifyChecksum(digits, weights, modulo);
        }

        private static bool VerifyChecksum(int[] digits, int[] weights, int modulo)
        {
            if (digits == null || weights == null || digits.Length != weights.Length || modulo == 0)
                return false;

            var sum = WeightedSum(digits, weights);

            return sum % modulo == 0;
        }

        /// <summary>
        /// Trims outer whitespace, then collects ASCII digits. Null input fails, while an empty or
        /// all-ignored string succeeds with an empty array.
        /// </summary>
        private static bool GetDigits(string mrn, char[]? ignore, out int[]? digits)
        {
            digits = null;

            if (mrn == null)
                return false;

            var digitList = new List<int>();

            var trimmed = mrn.Trim();

            for (var i = 0; i < trimmed.Length; i++)
            {
                var c = trimmed[i];

                if ('0' <= c && c <= '9')
                {
                    digitList.Add(CharUnicodeInfo.GetDecimalDigitValue(c));
                }
                else if (ignore == null || Array.IndexOf(ignore, c) < 0)
                {
                    return false;
                }
            }

            digits = digitList.ToArray();

            return true;
        }

        /// <summary>
        /// Sums over the shorter of the two arrays, so unmatched trailing entries are ignored; a
        /// null array gives 0.
        /// </summary>
        private static int WeightedSum(int[]? numbers, int[]? weights)
        {
            if (numbers == null || weights == null)
            {
                return 0;
            }

            var sum = 0;

            var min = Math.Min(numbers.Length, weights.Length);

            for (var j = 0; j < min; j++)
            {
                sum += numbers[j] * weights[j];
            }

            return sum;
        }

    #endregion
    }
}
