/*
 * Converts single values between PC objects and the byte layout of the device flash memory, chosen
 * by a DataExchangeDataType. Decode and Encode each switch on the data type and lean on shared
 * helpers: Slice cuts a bounds-checked copy, Ordered fixes byte order for BitConverter, Elements
 * splits arrays into fixed-size items, and the date helpers count seconds from Epoch. DataTypeOf
 * picks a data type from a value's runtime type for callers that name none, and ChangeType adapts
 * a decoded value to a property type. Failures surface as DataConverterException, and other
 * exceptions are wrapped in one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.JALROVEX.Kernel.Contracts.Model;

namespace QuareVel.FlashDataManagement.Services.ValueConverter;

/// <summary>
/// The value layout of the device flash memory: numbers little-endian in the size their data type
/// names, strings without terminator (a NUL ends them when read), dates as seconds since
/// 1970-01-01 in four bytes, arrays as their elements one after another.
/// </summary>
internal static class FlashDataValueCodec
{
    /// <summary>
    /// Created with DateTimeKind.Unspecified; DateTime subtraction ignores Kind, and decoded dates
    /// come out Unspecified as well.
    /// </summary>
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0);

    /// <summary>
    /// Numeric types read only their leading bytes and ignore any surplus, so 5 bytes read as Int32
    /// give the value of the first 4.
    /// </summary>
    public static object Decode(DataExchangeDataType dataType, byte[] data)
    {
        // Null data gives null for every data type, before the type is looked at.
        if (data == null)
        {
            return null;
        }

        try
        {
            // Data types without a case here fall out of the switch to the unsupported-type throw
            // after the catch.
            switch (dataType)
            {
                case DataExchangeDataType.Empty: return null;
                // Needs at least 16 bytes, or Slice throws; the Guid constructor applies its own
                // byte order to the leading fields.
                case DataExchangeDataType.Guid: return new Guid(Slice(data, 0, 16));
                // Any non-zero byte means true, so an empty array reads as false.
                case DataExchangeDataType.Boolean: return data.Any(b => b != 0);
                case DataExchangeDataType.String: return DecodeString(data, Encoding.UTF8);
                case DataExchangeDataType.StringAscii: return DecodeString(data, Encoding.ASCII);
                // Entries are separated by NUL and empty entries are dropped, so consecutive or
                // trailing NULs add no entry.
                case DataExchangeDataType.StringArray:
                    return Encoding.UTF8.GetString(data).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
                // An empty array makes data[0] throw IndexOutOfRangeException, which the catch
                // below wraps.
                case DataExchangeDataType.Int8: return (sbyte)data[0];
                case DataExchangeDataType.UInt8: return data[0];
                // Ordered slices the bytes, throwing if there are too few, and reverses them on a
                // big-endian machine so BitConverter reads the little-endian data correctly.
                case DataExchangeDataType.Int16: return BitConverter.ToInt16(Ordered(data, 0, 2), 0);
                case DataExchangeDataType.UInt16: return BitConverter.ToUInt16(Ordered(data, 0, 2), 0);
                case DataExchangeDataType.Int32: return BitConverter.ToInt32(Ordered(data, 0, 4), 0);
                case DataExchangeDataType.UInt32: return BitConverter.ToUInt32(Ordered(data, 0, 4), 0);
                case DataExchangeDataType.Int64: return BitConverter.ToInt64(Ordered(data, 0, 8), 0);
                case DataExchangeDataType.UInt64: return BitConverter.ToUInt64(Ordered(data, 0, 8), 0);
                case DataExchangeDataType.Float: return BitConverter.ToSingle(Ordered(data, 0, 4), 0);
                case DataExchangeDataType.Double: return BitConverter.ToDouble(Ordered(data, 0, 8), 0);
                // Signed Q15 fixed point: the Int16 is divided by 2^15, so bytes 00 40 (16384)
                // give 0.5 and 00 80 (-32768) give -1.0.
                case DataExchangeDataType.Fract16: return BitConverter.ToInt16(Ordered(data, 0, 2), 0) / 32768.0;
                // Four bytes of unsigned seconds; e.g. 80 51 01 00 is 86400 and reads as
                // 1970-01-02 00:00:00.
                case DataExchangeDataType.DateTime: return ToDateTime(data, 0);
                // The same four bytes as DateTime, with the time of day cut off.
                case DataExchangeDataType.Date: return ToDateTime(data, 0).Date;
                // Byte arrays take any length; each byte is reinterpreted, so 0xFF becomes -1.
                case DataExchangeDataType.Int8Array: return data.Select(b => (sbyte)b).ToArray();
                // Returns a copy, so changing the result leaves the input data as it was.
                case DataExchangeDataType.UInt8Array: return data.ToArray();
                // Elements calls the reader at offsets 0, size, 2*size and so on; 6 bytes give
                // three Int16 values read at 0, 2 and 4.
                case DataExchangeDataType.Int16Array: return Elements(data, 2, o => BitConverter.ToInt16(Ordered(data, o, 2), 0));
                case DataExchangeDataType.UInt16Array: return Elements(data, 2, o => BitConverter.ToUInt16(Ordered(data, o, 2), 0));
                case DataExchangeDataType.Int32Array: return Elements(data, 4, o => BitConverter.ToInt32(Ordered(data, o, 4), 0));
                case DataExchangeDataType.UInt32Array: return Elements(data, 4, o => BitConverter.ToUInt32(Ordered(data, o, 4), 0));
                case DataExchangeDataType.Int64Array: return Elements(data, 8, o => BitConverter.ToInt64(Ordered(data, o, 8), 0));
                case DataExchangeDataType.UInt64Array: return Elements(data, 8, o => BitConverter.ToUInt64(Ordered(data, o, 8), 0));
                case DataExchangeDataType.FloatArray: return Elements(data, 4, o => BitConverter.ToSingle(Ordered(data, o, 4), 0));
                // Array dates use the same 4-byte second count as single dates.
                case DataExchangeDataType.DateTimeArray: return Elements(data, 4, o => ToDateTime(data, o));
                case DataExchangeDataType.DateArray: return Elements(data, 4, o => ToDateTime(data, o).Date);
            }
        }
        catch (Exception exception) when (exception is not DataConverterException)
        {
            // Wraps .NET exceptions such as IndexOutOfRangeException or ArgumentException; a
            // DataConverterException from Slice or Elements passes through unchanged because of
            // the filter.
            throw new DataConverterException($"{data.Length} bytes can't be read as {dataType}.", exception);
        }

        throw new DataConverterException($"The flash data type {dataType} is not supported.");
    }

    /// <summary>
    /// Numbers are range-checked by Convert, so 300 written as UInt8 throws OverflowException,
    /// which is wrapped as DataConverterException.
    /// </summary>
    public static byte[] Encode(DataExchangeDataType dataType, object value)
    {
        // Null writes zero bytes for every data type, also inside arrays, where a null element
        // leaves no bytes at all.
        if (value == null)
        {
            return Array.Empty<byte>();
        }

        try
        {
            switch (dataType)
            {
                case DataExchangeDataType.Empty: return Array.Empty<byte>();
                // Accepts either a Guid or a string in a format the Guid constructor parses.
                case DataExchangeDataType.Guid: return (value is string text ? new Guid(text) : (Guid)value).ToByteArray();
                case DataExchangeDataType.Boolean: return new[] { Convert.ToBoolean(value) ? (byte)1 : (byte)0 };
                // No terminator is written; Decode ends the string at a NUL or at the end of the
                // data.
                case DataExchangeDataType.String: return Encoding.UTF8.GetBytes(Convert.ToString(value));
                case DataExchangeDataType.StringAscii: return Encoding.ASCII.GetBytes(Convert.ToString(value));
                case DataExchangeDataType.StringArray:
                    // Each element goes through Convert.ToString and the elements are joined with
                    // one NUL, so a null element becomes an empty entry, which Decode drops when
                    // read back.
                    return Encoding.UTF8.GetBytes(string.Join("\0", ((IEnumerable)value).Cast<object>().Select(Convert.ToString)));
                // Convert.ToSByte checks the range -128..127, then the unchecked cast keeps the
                // bit pattern, so -1 is written as 0xFF.
                case DataExchangeDataType.Int8: return new[] { unchecked((byte)Convert.ToSByte(Number(value))) };
                case DataExchangeDataType.UInt8: return new[] { Convert.ToByte(Number(value)) };
                // Number turns an enum into its underlying integer first; BitConverter gives
                // machine order and Ordered makes it little-endian.
                case DataExchangeDataType.Int16: return Ordered(BitConverter.GetBytes(Convert.ToInt16(Number(value))));
                case DataExchangeDataType.UInt16: return Ordered(BitConverter.GetBytes(Convert.ToUInt16(Number(value))));
                case DataExchangeDataType.Int32: return Ordered(BitConverter.GetBytes(Convert.ToInt32(Number(value))));
                case DataExchangeDataType.UInt32: return Ordered(BitConverter.GetBytes(Convert.ToUInt32(Number(value))));
                case DataExchangeDataType.Int64: return Ordered(BitConverter.GetBytes(Convert.ToInt64(Number(value))));
                case DataExchangeDataType.UInt64: return Ordered(BitConverter.GetBytes(Convert.ToUInt64(Number(value))));
                case DataExchangeDataType.Float: return Ordered(BitConverter.GetBytes(Convert.ToSingle(value)));
                case DataExchangeDataType.Double: return Ordered(BitConverter.GetBytes(Convert.ToDouble(value)));
                case DataExchangeDataType.Fract16:
                    // Scales to Q15 and rounds with Math.Round's default midpoint-to-even rule,
                    // e.g. 0.5 gives 16384, written 00 40.
                    return Ordered(BitConverter.GetBytes((short)Math.Round(Convert.ToDouble(value) * 32768.0)));
                case DataExchangeDataType.DateTime:
                case DataExchangeDataType.Date:
                    // Both write the full date and time; a Date value is not cut to midnight here,
                    // though Decode cuts it when read back.
                    return FromDateTime((DateTime)value);
                case DataExchangeDataType.Int8Array:
                case DataExchangeDataType.UInt8Array:
                case DataExchangeDataType.Int16Array:
                case DataExchangeDataType.UInt16Array:
                case DataExchangeDataType.Int32Array:
                case DataExchangeDataType.UInt32Array:
                case DataExchangeDataType.Int64Array:
                case DataExchangeDataType.UInt64Array:
                case DataExchangeDataType.FloatArray:
                case DataExchangeDataType.DateTimeArray:
                case DataExchangeDataType.DateArray:
                    // A byte array for UInt8Array is copied whole; every other array or sequence
                    // is written element by element.
                    if (value is byte[] bytes && dataType == DataExchangeDataType.UInt8Array)
                    {
                        return bytes.ToArray();
                    }

                    var elementType = ElementType(dataType);
                    // Each item is encoded as the element type and the results are concatenated,
                    // so int[] {1, 2} as Int32Array gives 01 00 00 00 02 00 00 00; a value that is
                    // not IEnumerable fails the cast and is wrapped.
                    return ((IEnumerable)value).Cast<object>().SelectMany(item => Encode(elementType, item)).ToArray();
            }
        }
        catch (Exception exception) when (exception is not DataConverterException)
        {
            // The inner exception keeps the original failure; a DataConverterException from a
            // nested Encode call passes through unchanged.
            throw new DataConverterException($"The value {value} can't be written as {dataType}.", exception);
        }

        throw new DataConverterException($"The flash data type {dataType} is not supported.");
    }

    /// <summary>
    /// The flash data type a PC value is written as when the caller names none.
    /// </summary>
    public static DataExchangeDataType DataTypeOf(object value)
    {
        // Cases are tried in order and match the runtime type exactly; other types, such as lists,
        // decimal or char, reach the throw below, and a DateTime always maps to DateTime, never to
        // Date.
        switch (value)
        {
            case Guid: return DataExchangeDataType.Guid;
            case bool: return DataExchangeDataType.Boolean;
            case string: return DataExchangeDataType.String;
            case sbyte: return DataExchangeDataType.Int8;
            case byte: return DataExchangeDataType.UInt8;
            case short: return DataExchangeDataType.Int16;
            case ushort: return DataExchangeDataType.UInt16;
            case int: return DataExchangeDataType.Int32;
            case uint: return DataExchangeDataType.UInt32;
            case long: return DataExchangeDataType.Int64;
            case ulong: return DataExchangeDataType.UInt64;
            case float: return DataExchangeDataType.Float;
            case double: return DataExchangeDataType.Double;
            case DateTime: return DataExchangeDataType.DateTime;
            // An enum maps to the data type of its underlying integer, e.g. an enum over byte
            // becomes UInt8.
            case Enum enumValue: return DataTypeOf(Convert.ChangeType(enumValue, Enum.GetUnderlyingType(enumValue.GetType())));
            case string[]: return DataExchangeDataType.StringArray;
            case sbyte[]: return DataExchangeDataType.Int8Array;
            case byte[]: return DataExchangeDataType.UInt8Array;
            case short[]: return DataExchangeDataType.Int16Array;
            case ushort[]: return DataExchangeDataType.UInt16Array;
            case int[]: return DataExchangeDataType.Int32Array;
            case uint[]: return DataExchangeDataType.UInt32Array;
            case long[]: return DataExchangeDataType.Int64Array;
            case ulong[]: return DataExchangeDataType.UInt64Array;
            case float[]: return DataExchangeDataType.FloatArray;
            case DateTime[]: return DataExchangeDataType.DateTimeArray;
        }

        // Null lands here as well and is named "null" in the message.
        throw new DataConverterException($"Values of type {value?.GetType().Name ?? "null"} have no flash data type.");
    }

    /// <summary>
    /// Brings a read value into the type of the property it is meant for: nullable, enum, a
    /// numeric type of another size, an array of another element type, or the element type of a
    /// list that collects repeated fields.
    /// </summary>
    public static object ChangeType(object value, Type targetType)
    {
        // Null values, a missing target type and values already of the target type are returned
        // unchanged.
        if (value == null || targetType == null || targetType.IsInstanceOfType(value))
        {
            return value;
        }

        try
        {
            // Nullable targets are converted to their underlying type; boxing then lets the result
            // fill the nullable property.
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (type == typeof(string))
            {
                return value.ToString();
            }

            if (type.IsEnum)
            {
                // The value is first converted to the enum's underlying type, so a decoded UInt16
                // can fill an enum over int.
                return Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type)));
            }

            // Arrays are rebuilt element by element with a recursive ChangeType, e.g. a decoded
            // short[] into an int[]; an array target with a non-array value falls through to
            // Convert.ChangeType below.
            if (type.IsArray && value is Array sourceArray)
            {
                var elementType = type.GetElementType();
                var result = Array.CreateInstance(elementType, sourceArray.Length);
                for (var i = 0; i < sourceArray.Length; i++)
                {
                    result.SetValue(ChangeType(sourceArray.GetValue(i), elementType), i);
                }

                return result;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // Returns one value converted to the list's element type, not a list.
                return ChangeType(value, type.GetGenericArguments()[0]);
            }

            // Covers numeric widening and narrowing through IConvertible; a value outside the
            // target range throws OverflowException, which is wrapped below.
            return Convert.ChangeType(value, type);
        }
        catch (Exception exception) when (exception is not DataConverterException)
        {
            throw new DataConverterException($"The value {value} can't be read as {targetType.Name}.", exception);
        }
    }

    /// <summary>
    /// Returns a copy of count bytes from offset; the range is checked first, so short input gives
    /// a DataConverterException naming the offset.
    /// </summary>
    public static byte[] Slice(byte[] data, int offset, int count)
    {
        if (data == null || offset < 0 || offset + count > data.Length)
        {
            throw new DataConverterException($"{count} bytes at offset {offset} are not in the data.");
        }

        var result = new byte[count];
        Array.Copy(data, offset, result, 0, count);
        return result;
    }

    /// <summary>
    /// Maps an array data type to the type of one element; DateTimeArray is served by the default
    /// branch.
    /// </summary>
    private static DataExchangeDataType ElementType(DataExchangeDataType arrayType)
    {
        switch (arrayType)
        {
            case DataExchangeDataType.Int8Array: return DataExchangeDataType.Int8;
            case DataExchangeDataType.UInt8Array: return DataExchangeDataType.UInt8;
            case DataExchangeDataType.Int16Array: return DataExchangeDataType.Int16;
            case DataExchangeDataType.UInt16Array: return DataExchangeDataType.UInt16;
            case DataExchangeDataType.Int32Array: return DataExchangeDataType.Int32;
            case DataExchangeDataType.UInt32Array: return DataExchangeDataType.UInt32;
            case DataExchangeDataType.Int64Array: return DataExchangeDataType.Int64;
            case DataExchangeDataType.UInt64Array: return DataExchangeDataType.UInt64;
            case DataExchangeDataType.FloatArray: return DataExchangeDataType.Float;
            case DataExchangeDataType.DateArray: return DataExchangeDataType.Date;
            default: return DataExchangeDataType.DateTime;
        }
    }

    /// <summary>
    /// Converts an enum to its underlying integer so the Convert.ToXxx calls receive a plain
    /// number; other values pass through.
    /// </summary>
    private static object Number(object value) => value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value;

    private static string DecodeString(byte[] data, Encoding encoding)
    {
        // The string ends at the first NUL, or at the end of the data if there is none.
        var end = Array.IndexOf(data, (byte)0);
        return encoding.GetString(data, 0, end < 0 ? data.Length : end);
    }

    private static T[] Elements<T>(byte[] data, int size, Func<int, T> read)
    {
        // A length that does not divide evenly throws before any element is read, e.g. 5 bytes as
        // Int16Array.
        if (data.Length % size != 0)
        {
            throw new DataConverterException($"{data.Length} bytes are no whole number of {size}-byte elements.");
        }

        return Enumerable.Range(0, data.Length / size).Select(i => read(i * size)).ToArray();
    }

    /// <summary>
    /// Reads an unsigned 32-bit second count, so dates range from Epoch up to uint.MaxValue seconds
    /// later.
    /// </summary>
    private static DateTime ToDateTime(byte[] data, int offset) => Epoch.AddSeconds(BitConverter.ToUInt32(Ordered(data, offset, 4), 0));

    private static byte[] FromDateTime(DateTime value)
    {
        // Fractional seconds are dropped by the uint cast below, so 12:00:00.900 is written as
        // 12:00:00.
        var seconds = (value - Epoch).TotalSeconds;
        // The same range ToDateTime can read back; dates before Epoch or beyond it can't be
        // stored.
        if (seconds < 0 || seconds > uint.MaxValue)
        {
            throw new DataConverterException($"{value} lies outside the device clock range.");
        }

        return Ordered(BitConverter.GetBytes((uint)seconds));
    }

    /// <summary>Little-endian bytes in the machine's order.</summary>
    private static byte[] Ordered(byte[] data, int offset, int count) => Ordered(Slice(data, offset, count));

    /// <summary>
    /// Reverses in place and returns the same array, so callers pass a fresh copy from Slice or
    /// BitConverter rather than their own data.
    /// </summary>
    private static byte[] Ordered(byte[] bytes)
    {
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(bytes);
        }

        return bytes;
    }
}
