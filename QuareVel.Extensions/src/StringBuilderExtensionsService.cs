using QuareVel.Extensions.Contracts.Services;
using System.Linq;
using System.Text;

namespace QuareVel.Extensions.Services
{
    /// <summary>
    /// Provides extensions for the StringBuilder class.
    /// </summary>
    internal class StringBuilderExtensionsService : IProvideStringBuilderExtensionsService
    {
        /// <summary>
        /// Appends the separator.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="separator">The separator.</param>
        /// <returns>The modified StringBuilder object.</returns>
        public StringBuilder AppendSeparator(StringBuilder source, string separator)
        {
            // A separator is only added after existing content, so the first value gets no leading
            // separator.
            if (source.Length > 0)
            {
                source.Append(separator);
            }

            return source;
        }

        /// <summary>
        /// Appends values in values. values are separated by separator. All empty values in values are ignored if ignoreEmptyStrings is true.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="ignoreEmptyStrings">if set to <c>true</c> [ignore empty strings].</param>
        /// <param name="values">The values.</param>
        /// <returns>The modified StringBuilder object.</returns>
        public StringBuilder AppendWithSeparator(StringBuilder source, string separator, bool ignoreEmptyStrings, params string[] values)
        {
            if (values?.Any() != true)
            {
                return source;
            }

            foreach (var element in values)
            {
                // With ignoreEmptyStrings false, null or empty values still add a separator.
                if (ignoreEmptyStrings == false || string.IsNullOrEmpty(element) == false)
                {
                    AppendSeparator(source, separator).Append(element);
                }
            }

            return source;
        }

        /// <summary>
        /// Appends values in values. values are separated by separator. All empty values in values are ignored.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="values">The values.</param>
        /// <returns>The modified StringBuilder object.</returns>
        public StringBuilder AppendWithSeparator(StringBuilder source, string separator, params string[] values)
        {
            return AppendWithSeparator(source, separator, true, values);
        }

        /// <summary>
        /// Appends formatted string in values separated by separator.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The format arguments.</param>
        /// <returns>The modified StringBuilder object.</returns>
        public StringBuilder AppendFormatWithSeparator(StringBuilder source, string separator, string format, params object[] args)
        {
            // The separator is added even when format is empty, so it can end up as the last text.
            AppendSeparator(source, separator);
            if (string.IsNullOrEmpty(format) == false)
            {
                // Without args the format is appended as is, so braces in it are not parsed as
                // placeholders.
                if (args?.Any() == true)
                {
                    source.AppendFormat(format, args);
                }
                else
                {
                    source.Append(format);
                }
            }

            return source;
        }

        /// <summary>
        /// Appends text with prefix.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="prefix">The prefix.</param>
        /// <param name="text">The text.</param>
        /// <returns>The modified StringBuilder object.</returns>
        public StringBuilder AppendWithPrefix(StringBuilder source, string prefix, string text)
        {
            return source.Append(prefix).Append(text);
        }
    }
}
