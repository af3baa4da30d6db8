using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers
{
    internal class MedicalRecordNumberHelper
    {
        /// <summary>
        /// Normalisiert das gegegene MRN und Liefert die darin enthaltenen Ziffern.
        /// Der String wird an den Rändern mit <see cref="string.Trim"/> normalisiert.
        /// </summary>
        /// <param name="mrn">zu normalisierende MRN</param>
        /// <param name="digits">normalisierte Ziffern der MRN</param>
        /// <returns>True, wenn Normalisieren erfolgreich war</returns>
        public static bool GetDigits(string mrn, char[] ignore, out int[] digits)
        {
            digits = null;
            if (mrn == null)
                return false;

            List<int> d = new List<int>();
            String trimmedMrn = mrn.Trim();
            for (int i = 0; i < trimmedMrn.Length; i++)
            {
                char ch = trimmedMrn[i];
                if ('0' <= ch && ch <= '9')
                    d.Add(CharUnicodeInfo.GetDecimalDigitValue(ch));
                else if (ignore == null || Array.IndexOf(ignore, ch) < 0)
                    return false;
            }

            digits = d.ToArray();
            return true;
        }

        public static bool VerifyChecksum(int[] digits, int[] weights, int modulo)
        {
            // A length mismatch fails the check, and so does modulo 0, which avoids a division by
            // zero. Example: digits {1,2,3}, weights {3,2,1} give 3+4+3=10, and 10 % 5 == 0 is
            // true.
            if (digits == null || weights == null || digits.Length != weights.Length || modulo == 0)
                return false;

            int sum = WeightedSum(digits, weights);
            return sum % modulo == 0;
        }

        public static int WeightedSum(int[] numbers, int[] weights)
        {
            if (numbers == null || weights == null)
                return 0;

            int sum = 0;
            // Uses only the shorter of the two arrays, so extra weights or digits are ignored.
            // Null input gives 0. The sum is unchecked int arithmetic.
            int n = Math.Min(numbers.Length, weights.Length);
            for (int i = 0; i < n; i++)
            {
                sum += numbers[i] * weights[i];
            }
            return sum;
        }

        /// <summary>
        /// Liefert die Länge der längsten Sequenz identischer aufeinanderfolgender Ziffern.
        /// Z.B. die Länge für 1122 = 2, für 112 = 2,
        /// </summary>
        public static int LongestRowLength(int[] digits)
        {
            if (digits == null || digits.Length == 0)
                return 0;

            // A non-empty array has a run of at least 1. Example: {1,1,2,2,2} gives 3.
            int max = 1;
            int matches = 1;
            int last = digits[0];
            for (int i = 1; i < digits.Length; i++)
            {
                int act = digits[i];
                if (act == last)
                {
                    matches++;
                    if (matches > max) max = matches;
                }
                else
                {
                    matches = 1;
                    last = act;
                }
            }

            return max;
        }

        /// <summary>
        /// Alle möglichen, als Paragraph getarnten Arten von Strichen
        /// </summary>
        public static readonly char[] HyphensAndSpace =
        {          //   codepage
            ' ',   // " "     Space       (internal)
            '-',   // "U002D" DASH        (internal)
            '‐',   // "U2010" HYPHEN      (external/101)
            '‑',   // "U2011" NON-BREAKING(external/101)
            '‒',   // "U2012" FIGURE DASH (external/101)
            '–'    // "U2013" EN DASH     (external/101)
        };

        /// <summary>
        /// Entfernt alle Trennzeichen (wie '/', Zeilenumbrüche, Zeichen° etc.)
        /// Es bleiben nur noch Ziffern und ggf. zulässiges anderes.
        /// </summary>
        /// <param name="mrn">normalisierende Nummer</param>
        /// <param name="medicalRecordNumberType">welches Diagnose-Zentrum?</param>
        /// <returns>normalisierte Nummer oder die gleiche Instanz wie im parameter beschrieben</returns>
        public static string Normalize(string mrn, MedicalRecordTypes medicalRecordNumberType)
        {
            // Null and empty are returned as they are.
            if (string.IsNullOrEmpty(mrn)) return mrn;

            switch (medicalRecordNumberType)
            {
                // Only these schemes are normalized. Georgia, None and any other value fall to the
                // default case and are returned unchanged.
                case MedicalRecordTypes.Germany:
                case MedicalRecordTypes.QuareVel:
                case MedicalRecordTypes.CprDk:
                case MedicalRecordTypes.PrisariaEngland:
                case MedicalRecordTypes.Turkey:
                case MedicalRecordTypes.SolronorBavaria:
                case MedicalRecordTypes.CustomizableFormat:
                    {
                        bool rebuild = false;
                        var result = new StringBuilder(mrn.Length);
                        foreach (char ch in mrn)
                        {
                            // Removes the listed dash characters, any whitespace or control
                            // character, '/' and '.'. Letters and other symbols are kept.
                            if (Array.IndexOf(HyphensAndSpace, ch) >= 0 ||
                                char.IsWhiteSpace(ch) || char.IsControl(ch) ||
                                ch == '/' || ch == '.')
                            {
                                rebuild = true;
                            }
                            else
                            {
                                result.Append(ch);
                            }
                        }

                        // When nothing was removed, the original instance is returned, so callers
                        // may compare references to detect a change.
                        return rebuild ? result.ToString() : mrn;
                    }

                default:
                    return mrn;
            }
        }
    }
}
