/*
 * Collapses each run of two or more whitespace characters to the run's first character, so "a \t\n
 * b" becomes "a b"; texts of one character or less are returned unchanged.
 */
using QuareVel.Extensions.Contracts.Services;
using System.Text.RegularExpressions;

namespace QuareVel.Extensions.Services
{
    /// <summary>
    /// Provides extensions for the string class.
    /// </summary>
    internal class StringExtensionService : IProvideStringExtensionsService
    {
        public string TrimWhiteSpaces(string text)
        {
            if (text.Length <= 1)
            {
                return text;
            }

            return Regex.Replace(text, "(\\s)\\s+", "$1");
        }
    }
}
