/*
 * Checks typed text by its characters: IsAllowed passes any text that IsNumeric accepts, and
 * otherwise only text holding at least one of SpecialChars.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    internal static class StringExtension
    {
        private static readonly char[] SpecialChars = { '/', '.', '-', ' ' };

        /// <summary>
        /// Empty text counts as numeric, because the loop never runs.
        /// </summary>
        public static bool IsNumeric(this string insertedText)
        {
            foreach (var c in insertedText)
            {
                if (char.IsDigit(c))
                {
                    continue;
                }

                return false;
            }

            return true;
        }

        public static bool IsAllowed(this string insertedText)
        {
            return !insertedText.IsNumeric()
                ? insertedText.Any(c => SpecialChars.Contains(c))
                : true;
        }
    }
}
