using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuareVel.Extensions
{
    /// <summary>
    /// Helper methods for raw byte data and types, as the flash data reader uses them.
    /// </summary>
    public static class ByteExtensions
    {
        /// <summary>
        /// The bytes of <paramref name="array1"/> followed by those of <paramref name="array2"/>.
        /// </summary>
        public static byte[] Merge(this byte[] array1, byte[] array2) => new Services.ByteArrayExtensionsService().Merge(array1, array2);

        /// <summary>
        /// The bytes as upper-case hex digits without separators; null gives an empty string.
        /// </summary>
        public static string ToHex(this IEnumerable<byte> data)
        {
            var output = new StringBuilder();
            foreach (var value in data ?? Enumerable.Empty<byte>())
            {
                output.Append(value.ToString("X2"));
            }

            return output.ToString();
        }

        /// <summary>
        /// The value as four upper-case hex digits.
        /// </summary>
        public static string ToHex(this ushort value)
        {
            return value.ToString("X4");
        }

        public static byte[] ToByteArray(this IEnumerable<byte> data)
        {
            return data?.ToArray() ?? Array.Empty<byte>();
        }

        /// <summary>
        /// A copy of <paramref name="count"/> bytes starting at <paramref name="offset"/>.
        /// </summary>
        public static byte[] ToByteArray(this IList<byte> data, int offset, int count)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            if (offset < 0 || count < 0 || offset + count > data.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(count));
            }

            var result = new byte[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = data[offset + i];
            }

            return result;
        }

        /// <summary>
        /// True for <see cref="Nullable{T}"/> of an enum; false for a plain enum and for null.
        /// </summary>
        public static bool IsNullableEnum(this Type type)
        {
            var underlyingType = type == null ? null : Nullable.GetUnderlyingType(type);
            return underlyingType != null && underlyingType.IsEnum;
        }
    }
}
