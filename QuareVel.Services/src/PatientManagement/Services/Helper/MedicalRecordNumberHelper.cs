using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace QuareVel.PatientManagement.Services.Helper
{
    /// <summary>
    /// Checksum validation, normalisation and region code conversion for the supported record
    /// number formats.
    /// </summary>
    internal class MedicalRecordNumberHelper
    {
        /// <summary>Characters that are ignored and might be deleted at start and/or end of medical record numbers during normalization</summary>
        private static readonly char[] HyphensAndSpace = new[] { ' ', '-', '‐', '‑', '‒', '–' };

        /// <summary>Weights / coefficients for the MRC CPR checksum calculation</summary>
        private static readonly int[] MrcWeights = { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 };

        /// <summary>Weights / coefficients for the Danish CPR checksum calculation</summary>
        private static readonly int[] DanishWeights = { 4, 3, 2, 7, 6, 5, 4, 3, 2, 1 };

        /// <summary>Weights / coefficients for the German MRN checksum calculation</summary>
        private static readonly int[] GermanWeights = { 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1 };

        /// <summary>Weights / coefficients for the first sum of the Turkish TCN checksum calculation</summary>
        private static readonly int[] TurkishWeightsShort = { 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 0 };

        /// <summary>Weights / coefficients for the second sum of the Turkish TCN checksum calculation</summary>
        private static readonly int[] TurkishWeightsLong = { 2, 0, 2, 0, 2, 0, 2, 0, 2, 0, 1 };

        /// <summary>Weights / coefficients for the PATH ID checksum calculation</summary>
        private static readonly int[] PathIdIndices = { 3, 10, 5, 0, 7, 2, 9, 4, 11, 6, 1, 8 };
        
        /// <summary>
        /// Checks the medical record number for a specific ID type and the corresponding ID type configuration
        /// </summary>
        /// <param name="mrn">ID number string (after normalization)</param>
        /// <param name="mrnConfiguration">Configurations that is associated with the ID string and ID type</param>
        /// <returns>True if ID string is valid and False otherwise</returns>
        public static bool IsMedicalRecordNumberValid(string mrn, MedicalRecordNumberConfiguration mrnConfiguration)
        {
            // Null or empty numbers are rejected by each type's check, but type None accepts any
            // input, including null.
            if (mrnConfiguration == null)
            {
                // interpret invalid configuration as rejected ID number
                return false;
            }

            bool returnValue;
            switch (mrnConfiguration.MedicalRecordType)
            {
                case MedicalRecordTypes.MedicalResearchCouncilUnitedKingdom:
                    returnValue = IsValidMedicalRecordNumberMrc(mrn);
                    break;
                case MedicalRecordTypes.CprDk:
                    returnValue = CheckDenmark(mrn, mrnConfiguration.Severity);
                    break;
                case MedicalRecordTypes.Germany:
                    returnValue = CheckGermanyFull(mrn);
                    break;
                case MedicalRecordTypes.Turkey:
                    returnValue = CheckTurkey(mrn);
                    break;
                case MedicalRecordTypes.None:
                    returnValue = true;
                    break;
                case MedicalRecordTypes.PathScreeningId:
                    returnValue = CheckPathScreeningId(mrn, mrnConfiguration);
                    break;
                default:
                    returnValue = false;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Checks the ID with a weighted Modulo 11 checksum and rejects IDs whose digits are all identical
        /// </summary>
        /// <param name="medicalRecordNumber">Raw ID number string</param>
        /// <returns>True if ID string is valid and False otherwise</returns>
        private static bool IsValidMedicalRecordNumberMrc(string medicalRecordNumber)
        {
            // Hyphens and spaces anywhere in the number are ignored; any other non-digit character
            // makes it invalid.
            int[] digits;
            if (!VerifyChecksum(medicalRecordNumber, MrcWeights, 11, out digits))
                return false;

            // IDs consisting of a single repeated digit are rejected
            return !AllDigitsAreEqual(digits);
        }

        /// <summary>
        /// Checks the ID according to a Danish CPR Modulo 11 checksum (see https://da.wikipedia.org/wiki/CPR-nummer#Kontrolciffer)
        /// </summary>
        /// <param name="medicalRecordNumber">Raw ID number string</param>
        /// <param name="highSeverityCheck">Whether to perform only a date check or also a checksum verification</param>
        /// <returns>True if ID string is valid and False otherwise</returns>
        private static bool CheckDenmark(string medicalRecordNumber, bool highSeverityCheck)
        {
            int[] digits;
            if (!GetDigits(medicalRecordNumber, HyphensAndSpace, out digits))
                return false;

            // number of digits must equal to ten
            if (digits.Length != 10)
                return false;

            // date extraction
            int day = (10 * digits[0]) + digits[1];
            int month = (10 * digits[2]) + digits[3];
            int year = (10 * digits[4]) + digits[5];
            int century = digits[6];

            // picks start of century according to the seventh CPR digit
            int startOfCentury;
            // Example: digit 4 with YY 20 gives 2020, and with YY 50 gives 1950; digit 5 with YY
            // 60 gives 1860.
            switch (century)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    startOfCentury = 1900;
                    break;

                case 4:
                case 9:
                    startOfCentury = year <= 36 ? 2000 : 1900;
                    break;

                default:
                    startOfCentury = year <= 57 ? 2000 : 1800;
                    break;
            }

            // adds the century to the year extracted from the digits and checks whether the date is really existing
            year += startOfCentury;
            try
            {
                // The DateTime constructor throws for impossible dates, such as 31 April or 29
                // February in a year that is not a leap year; the value is only used for that
                // check.
                var date = new DateTime(year, month, day);
            }
            catch (ArgumentOutOfRangeException)
            {
                // non-existent date
                return false;
            }

            // only perform date check if not instructed otherwise (profile / health system setting)
            if (!highSeverityCheck)
                return true;

            // Checks the checksum
            return VerifyChecksum(digits, DanishWeights, 11);
        }

        /// <summary>
        /// Checks a German MRN according to Modulo 10 sum with weights 3,1,...
        /// </summary>
        /// <param name="medicalRecordNumber">Raw ID number string</param>
        /// <returns>True if ID string is valid and False otherwise</returns>
        private static bool CheckGermanySimple(string medicalRecordNumber)
        {
            // Checks using only the simple checksum
            return VerifyChecksum(medicalRecordNumber, GermanWeights, 10);
        }

        /// <summary>
        /// Checks a German MRN with the simple checksum and an additional pair of check digits
        /// </summary>
        /// <param name="medicalRecordNumber">Raw ID number string</param>
        /// <returns>True if ID string is valid and False otherwise</returns>
        private static bool CheckGermanyFull(string medicalRecordNumber)
        {
            int[] digits;
            if (!VerifyChecksum(medicalRecordNumber, GermanWeights, 10, out digits))
                return false;

            // the first digit has to be zero
            if (digits[0] != 0)
            {
                return false;
            }

            // Computation for partial sum N'
            int charPosition = 2 + (digits[1] % 9); // Position of the character 2-10
            int[] weights = new int[12];
            int weight = 1;
            // Weights alternate 1,3,1,... over positions 2..10 with C skipped; positions 0, 1, 11
            // and C keep weight 0.
            for (int i = 2; i < 11; i++)
            {
                if (i == charPosition)
                    continue;

                weights[i] = weight;
                weight = (weight == 3) ? 1 : 3;
            }

            // calculate the sum mod 90 plus 10
            int sum = WeightedSum(digits, weights) % 90 + 10;

            // Calculation of the check number 1st digit
            int check1 = sum / 10;

            // Calculation of the check number 2nd digit
            int check2 = sum % 10;

            // check digits are stored at position C and the second position
            if (digits[charPosition] != check2)
            {
                return false;
            }
            if (digits[1] != check1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Eleven digits whose first digit is not 0; both weighted sums must be multiples of 10.
        /// Weight 0 removes the last digit from the first sum.
        /// </summary>
        private static bool CheckTurkey(string medicalRecordNumber)
        {
            int[] digits;
            if (!VerifyChecksum(medicalRecordNumber, TurkishWeightsShort, 10, out digits) ||
                digits[0]==0 ||
                !VerifyChecksum(digits, TurkishWeightsLong, 10))
            {
                return false;
            }
            return true;
        }

        private static bool CheckPathScreeningId(string medicalRecordNumber, MedicalRecordNumberConfiguration mrnConfiguration)
        {
            // The remainder of division by 997 always lies in 0..996, so any region code outside
            // that range can never match.
            if (mrnConfiguration == null || mrnConfiguration.RegionCode < 0 || mrnConfiguration.RegionCode >= 997)
            {
                return false;
            }

            int[] digits;
            if (!GetDigits(medicalRecordNumber, HyphensAndSpace, out digits))
                return false;

            if (digits.Length != 12)
                return false;

            // Rejects numbers in which more than four identical digits appear in a row.
            if (LongestRowLength(digits) > 4)
                return false;

            long number = 0;
            // The twelve digits are reordered by PathIdIndices into one number; it has at most
            // twelve digits and fits in a long, and its remainder modulo 997 must equal the region
            // code.
            foreach (int idx in PathIdIndices)
            {
                number *= 10;
                number += digits[idx];
            }

            if ((int)(number % 997) != mrnConfiguration.RegionCode)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes separator, whitespace and control characters for the known types, then left-pads
        /// German numbers with zeros to twelve characters. Other types are returned unchanged.
        /// </summary>
        public static string Normalize(string mrn, MedicalRecordNumberConfiguration mrnConfiguration)
        {
            if (string.IsNullOrEmpty(mrn) || mrnConfiguration == null)
            {
                // Nothing to do, or no guidance
                return mrn;
            }

            // First remove all occurrences of possibly confusing characters like hyphen (for the 999-99-9999 US-Format of SSN)
            string cleanMrn;
            switch (mrnConfiguration.MedicalRecordType)
            {
                case MedicalRecordTypes.MedicalResearchCouncilUnitedKingdom:
                case MedicalRecordTypes.CprDk:
                case MedicalRecordTypes.Germany:
                case MedicalRecordTypes.Turkey:
                case MedicalRecordTypes.PathScreeningId:
                    bool isModified = false;
                    var cleanBuilder = new StringBuilder(mrn.Length);
                    foreach (char c in mrn)
                    {
                        if (Array.IndexOf(HyphensAndSpace, c) >= 0 || char.IsWhiteSpace(c) || char.IsControl(c))
                        {
                            isModified = true;
                        }
                        else
                        {
                            cleanBuilder.Append(c);
                        }
                    }
                    // Returns the original string instance when nothing was removed.
                    cleanMrn = isModified ? cleanBuilder.ToString() : mrn;
                    break;
                default:
                    cleanMrn = mrn;
                    break;
            }

            if (mrnConfiguration.MedicalRecordType == MedicalRecordTypes.Germany)
            {
                // New German medical record numbers always have twelve digits, padded with leading zeroes
                const int Length = 12;
                // Longer numbers are not shortened; they are left for validation to reject.
                if (cleanMrn.Length < Length)
                {
                    cleanMrn = cleanMrn.PadLeft(Length, '0');
                }
            }

            return cleanMrn;
        }

        /// <summary>
        /// Transforms a regionCode integer into the usual letter code of two letters
        /// </summary>
        /// <param name="regionCode">Code identifying the state</param>
        /// <returns>Region code string</returns>
        public static string RegionCodeToString(int regionCode)
        {
            // Clamped to 0..675, the largest code for two letters; for example, 27 gives "BB" and
            // 675 gives "ZZ".
            int normalizedRegionCode = Math.Max(0, Math.Min(regionCode, 'Z' - 'A' + ('Z' - 'A' + 1) * ('Z' - 'A')));
            return new string(new[]
            {
                (char)('A' + (normalizedRegionCode / (1 + ('Z' - 'A')))),
                (char)('A' + (normalizedRegionCode % (1 + ('Z' - 'A')))),
            });
        }

        /// <summary>
        /// Transforms a regionCodeAsString of two letters into the usual integer region code, unknown characters mapped to A
        /// </summary>
        /// <param name="regionCodeAsString">Code identifying the state</param>
        /// <returns>Region code number</returns>
        public static int StringToRegionCode(string regionCodeAsString)
        {
            // Letters outside A..Z contribute 0, the same as 'A'; null or empty input gives 0.
            int code = 0;
            char first = 'A';
            char second = 'A';
            var upper = regionCodeAsString?.ToUpperInvariant();
            if (upper != null)
            {
                var length = upper.Length;
                if (length >= 1)
                {
                    first = upper[0];
                }
                if (length >= 2)
                {
                    second = upper[1];
                }
            }
            if ('A' <= first && first <= 'Z')
            {
                code = (1 + ('Z' - 'A')) * (first - 'A');
            }
            if ('A' <= second && second <= 'Z')
            {
                code += second - 'A';
            }
            return code;
        }

        /// <summary>
        /// Extracts the digits from an input string
        /// </summary>
        /// <param name="mrn">Sequence of products than may include digits</param>
        /// <param name="ignore">Array of characters, which may appear anywhere and are simply ignored</param>
        /// <param name="digits">Array, on which to produce the digits are delivered</param>
        /// <returns>True if all input characters are either a decimal digit or included it the character array ignore</returns>
        public static bool GetDigits(string mrn, char[] ignore, out int[] digits)
        {
            digits = null;
            if (mrn == null)
                return false;

            List<int> digitsList = new List<int>();
            // Trim removes leading and trailing whitespace of any kind, while inner characters
            // must be digits or appear in the ignore list.
            string trimmed = mrn.Trim();

            for (int i = 0; i < trimmed.Length; i++)
            {
                char c = trimmed[i];
                // Only ASCII digits are accepted; other Unicode decimal digits are rejected.
                if ('0' <= c && c <= '9')
                {
                    // numerical digit
                    digitsList.Add(CharUnicodeInfo.GetDecimalDigitValue(c));
                }
                else if (ignore == null || Array.IndexOf(ignore, c) < 0)
                {
                    return false;
                }
            }
            digits = digitsList.ToArray();
            return true;
        }

        /// <summary>
        /// Verifies a weighted sum checksum against a multiple of a modulo for a id sequence of products that may include digits
        /// </summary>
        /// <param name="medicalRecordNumber">Sequence of products than may include digits</param>
        /// <param name="weights">Weights for the weighted sum calculation</param>
        /// <param name="modulo">Module that should divide the weighted sum</param>
        /// <param name="digits">All digits found in the input string</param>
        /// <returns>True if the checksum is verified correctly or false if it mismatches or if the input string contains other characters than digits or it digits are too few</returns>
        private static bool VerifyChecksum(string medicalRecordNumber, int[] weights, int modulo, out int[] digits)
        {
            return GetDigits(medicalRecordNumber, HyphensAndSpace, out digits) &&
                   VerifyChecksum(digits, weights, modulo);
        }

        /// <summary>
        /// Verifies a weighted sum checksum against a multiple of a modulo for a id sequence of products that may include digits
        /// </summary>
        /// <param name="medicalRecordNumber">Sequence of products than may include digits</param>
        /// <param name="weights">Weights for the weighted sum calculation</param>
        /// <param name="modulo">Module that should divide the weighted sum</param>
        /// <returns>True if the checksum is verified correctly or false if it mismatches or if the input string contains other characters than digits or it digits are too few</returns>
        private static bool VerifyChecksum(string medicalRecordNumber, int[] weights, int modulo)
        {
            int[] digits;
            return GetDigits(medicalRecordNumber, HyphensAndSpace, out digits) &&
                   VerifyChecksum(digits, weights, modulo);
        }

        /// <summary>
        /// Verifies a weighted sum checksum against a multiple of a modulo for each digit
        /// </summary>
        /// <param name="digits">Digits of the ID</param>
        /// <param name="weights">Weights for the weighted sum calculation</param>
        /// <param name="modulo">Module that should divide the weighted sum</param>
        /// <returns>True if the checksum is verified correctly or false if it mismatches or invalid modulo, weights or digits</returns>
        public static bool VerifyChecksum(int[] digits, int[] weights, int modulo)
        {
            // The digit count must equal the weight count exactly, which is how each format
            // enforces its length.
            if (digits == null || weights == null || digits.Length != weights.Length || modulo == 0)
                return false;

            return (WeightedSum(digits, weights) % modulo == 0);
        }

        /// <summary>Calculates a weighted sum of a sequence of products with given weights</summary>
        /// <param name="numbers">Sequence of numbers</param>
        /// <param name="weights">Weights</param>
        /// <returns>Sum of products of a digit </returns>
        public static int WeightedSum(int[] numbers, int[] weights)
        {
            if (numbers == null || weights == null)
            {
                return 0;
            }

            int sum = 0;
            // Runs over the shorter of the two arrays, so extra numbers or weights are ignored.
            for (int i = Math.Min(numbers.Length, weights.Length) - 1; i >= 0; i--)
            {
                sum += (numbers[i]*weights[i]);
            }

            return sum;
        }

        /// <summary>
        /// Returns the length of the longest row of identical digits
        /// </summary>
        /// <param name="digits">Sequence of digits</param>
        /// <returns>Length of the longest row of identical digits</returns>
        public static int LongestRowLength(int[] digits)
        {
            if (digits == null || digits.Length == 0)
                return 0;

            // A non-empty array always has a run of at least one.
            int maximum = 1;
            int current = 1;
            int old = digits[0];
            for (int i = 1; i < digits.Length; i++)
            {
                int digit = digits[i];
                if (digit == old)
                {
                    current++;
                    if (current > maximum)
                    {
                        maximum = current;
                    }
                }
                else
                {
                    current = 1;
                    old = digit;
                }
            }
            return maximum;
        }

        private static bool AllDigitsAreEqual(int[] digits)
        {
            if (digits == null) {
                // Returns true for null, so the MRC check treats a null digit array as invalid.
                return true;
            }
            return LongestRowLength(digits) == digits.Length;
        }

        /// <summary>Returns the string expected by DevExpress for masked text controls</summary>
        /// <param name="medicalRecordType">Medical Record Type</param>
        /// <returns>Mask format for the given medical record type</returns>
        public static string DevExpressFormatString(MedicalRecordTypes medicalRecordType)
        {
            switch (medicalRecordType)
            {
                case MedicalRecordTypes.MedicalResearchCouncilUnitedKingdom:
                    // Patterns correspond to the digit counts used by the checks: ten digits for
                    // MRC and Denmark, twelve for Germany and PATH ID, eleven for Turkey.
                    return @"\d{3}\d{3}\d{4}";
                case MedicalRecordTypes.CprDk:
                    return @"\d{6}-\d{4}";
                case MedicalRecordTypes.Germany:
                case MedicalRecordTypes.PathScreeningId:
                    return "\\d{3} \\d{3} \\d{3} \\d{3}";
                case MedicalRecordTypes.Turkey:
                    return @"\d{3}\d{4}\d{4}";
                case MedicalRecordTypes.None:
                default:
                    return null;
            }
        }
    }
}
