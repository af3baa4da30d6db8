/*
 * Validates QuareVel record numbers against a region code from configuration: IsValid checks the
 * code's range, extracts exactly twelve digits via GetDigits, rejects long runs via
 * LongestRowLength, and finally requires a checksum over reordered digits, taken modulo 997, to
 * equal the region code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.QuareVelRecordNumber
{
    internal class QuareVelRecordNumberValidationService : IMedicalRecordNumberValidationService
    {
        /// <summary>
        /// Separators skipped while collecting digits: a space, the ASCII hyphen and several
        /// Unicode dash characters.
        /// </summary>
        private static readonly char[] HyphensAndSpace = new char[] { ' ', '-', '‐', '‑', '‒', '–' };
        /// <summary>
        /// A permutation of 0 to 11 setting the order in which digits are read for the checksum;
        /// each index appears once, so every digit counts.
        /// </summary>
        private static readonly int[] PathIdIndices = new int[] { 3, 10, 5, 0, 7, 2, 9, 4, 11, 6, 1, 8 };

        private readonly ILoadConfigurationService<MedicalRecordNumberConfiguration> _medicalRecordNumberConfigurationService;

        public QuareVelRecordNumberValidationService(
            ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationService)
        {
            _medicalRecordNumberConfigurationService = medicalRecordNumberConfigurationService
                ?? throw new ArgumentNullException(nameof(medicalRecordNumberConfigurationService));
        }

        public bool IsValid(string medicalRecordNumber)
        {
            // Loaded on every call, not cached here. Any remainder modulo 997 lies in 0 to 996, so
            // a region code outside that range could never match.
            var config = _medicalRecordNumberConfigurationService.Load();

            // 1. Region-Code muss zwischen 0 und 996 liegen
            if (config.RegionCode < 0 || config.RegionCode >= 997)
            {
                return false;
            }

            // 2 + 3. Ziffern normalisieren, Länge prüfen
            if (!GetDigits(medicalRecordNumber, HyphensAndSpace, out int[] digits))
            {
                return false;
            }

            if (digits.Length != 12)
            {
                return false; // zu wenige / zu viele Ziffern
            }

            // 4. Kontrollbedingungen
            // 4.1) keine Reihe gleicher Ziffern > 4
            int longestRow = LongestRowLength(digits);
            // Runs of five or more equal digits fail, e.g. 111112345678; a run of exactly four
            // passes.
            if (longestRow > 4)
            {
                return false;
            }

            // 4.2) Prüfsumme (mod 997) über die umsortierten Ziffern muss dem Region-Code entsprechen
            long value = 0;
            // Example: digits 123456789012 are read as 416183052729, whose remainder modulo 997 is
            // 803, so that number passes only when RegionCode is 803.
            foreach (int idx in PathIdIndices)
            {
                value = value * 10 + digits[idx];
            }

            long number = value % 997;
            if (number != config.RegionCode)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Trims, keeps ASCII digits and skips characters in ignore; any other character, or null
        /// input, returns false with digits null, while empty input returns true with an empty
        /// array.
        /// </summary>
        private static bool GetDigits(string mrn, char[] ignore, out int[] digits)
        {
            digits = null;
            if (mrn is null)
            {
                return false;
            }

            List<int> list = new();
            foreach (char c in mrn.Trim())
            {
                if (c is >= '0' and <= '9')
                {
                    list.Add(CharUnicodeInfo.GetDecimalDigitValue(c));
                }
                else if (ignore is null || Array.IndexOf(ignore, c) < 0)
                {
                    return false; // unerlaubtes Zeichen
                }
            }
            digits = list.ToArray();
            return true;
        }

        /// <summary>
        /// Longest run of equal adjacent digits, e.g. 1,1,1,2,2 gives 3; prev moves only when a run
        /// breaks.
        /// </summary>
        private static int LongestRowLength(int[] digits)
        {
            if (digits is null || 0 == digits.Length)
            {
                return 0;
            }

            int longest = 1;
            int current = 1;

            int prev = digits[0];
            for (int i = 1; i < digits.Length; ++i)
            {
                int curr = digits[i];
                if (curr == prev)
                {
                    ++current;
                    if (current > longest)
                    {
                        longest = current;
                    }
                }
                else
                {
                    current = 1;
                    prev = curr;
                }
            }
            return longest;
        }
    }
}
