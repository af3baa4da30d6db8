using System.Text;

namespace QuareVel.EventLogManagement
{
    /// <summary>
    /// The StringBuilder extension that the event log dump uses: empty values are skipped, and a
    /// separator goes only between values.
    /// </summary>
    internal static class StringBuilderExtensions
    {
        public static StringBuilder AppendWithSeparator(this StringBuilder source, string separator, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return source;
            }

            if (source.Length > 0)
            {
                source.Append(separator);
            }

            return source.Append(value);
        }
    }
}
