using QuareVel.DataExchange.Audble.Contracts.Services.Converter.ToAudble;

namespace QuareVel.DataExchange.Audble.Services.Converter.ToAudble
{
    internal class DataValueToAudbleConverterService : IConvertToAudbleDataValueService
    {
        /// <summary>
        /// Null passes through only when isNullable is set, otherwise it becomes an empty string.
        /// Other input is trimmed and cut to at most maxLength characters, so with the default of
        /// 50 a 60-character value keeps its first 50.
        /// </summary>
        public string GetString(string value, bool isNullable = false, ushort maxLength = 50)
        {
            // If everything is set up correctly, the value should always be set as long as it's not nullable.
            if(value == null && isNullable)
            {
                return value;
            }

            if(value == null)
            {
                return string.Empty;
            }

            var str = value.Trim();
            var length = str.Length;
            // Trimming happens before the cut, so surrounding whitespace never counts toward
            // maxLength. A maxLength of 0 always yields an empty string.
            str = str.Substring(0, Math.Min(length, maxLength));
            return str;
        }
    }
}
