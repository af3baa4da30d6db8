/*
 * Formats enum values by member name, both as an ICustomFormatter for composite formatting and
 * through direct Format overloads. GetFormat hands out this instance, so string.Format(provider,
 * ...) routes each argument through Format(string, object, IFormatProvider), which sends enums
 * without a specifier to Format(Enum, string). The generic overloads turn a nullable int or
 * nullable enum into an Enum and also end in Format(Enum, string), returning the empty string when
 * there is no value.
 */
using QuareVel.Extensions.Contracts.Services;
using System;

namespace QuareVel.Extensions.Services
{

    /// <summary>
    /// Provides the option to format Enums based on special rules.
    /// </summary>
    /// <remarks>
    /// see https://stackoverflow.com/questions/78791685/c-sharp-using-interface-compositions-when-extending-a-system-enum-format-provide/78791890#78791890
    /// </remarks>
    internal class EnumFormatterService : IProvideEnumFormatterService
    {
        public object GetFormat(Type formatType)
        {
            // Only a request for ICustomFormatter gets this instance; any other type gets null, so
            // composite formatting falls back to its default behaviour.
            if (formatType == typeof(ICustomFormatter))
            {
                return this;
            }

            return null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Enum arguments are printed by member name unless a specifier is given; other
            // arguments keep their own formatting.
            if (arg is Enum enumArg)
            {
                return string.IsNullOrEmpty(format) ? Format(enumArg) : enumArg.ToString(format);
            }

            // The null provider makes IFormattable use the current culture, and a null argument
            // becomes the empty string.
            return arg is IFormattable formattable ? formattable.ToString(format, null) : arg?.ToString() ?? string.Empty;
        }

        public string Format(Enum enumElement, string format = null)
        {
            string result = null;

            if (enumElement is not null)
            {
                // GetName returns null when the value matches no single member, such as a flags
                // combination or an undefined number, so ToString supplies the text in that case.
                result = Enum.GetName(enumElement.GetType(), enumElement);
                if (string.IsNullOrEmpty(result))
                {
                    result = enumElement.ToString();
                }
            }

            // The format is a composite pattern with {0} for the name, so "[{0}]" turns Red into
            // "[Red]"; without a format, a null element gives null.
            if (string.IsNullOrEmpty(format) == false)
            {
                result = string.Format(format, result);
            }

            return result;
        }

        public string Format<TEnum>(int? arg, string format = null) where TEnum : struct
        {
            if (arg.HasValue)
            {
                Type underlyingType = null;
                try
                {
                    underlyingType = Enum.GetUnderlyingType(typeof(TEnum));
                    object value;
                    // Values of enums based on short or ushort are passed as short; all others go
                    // to Enum.ToObject as the boxed int.
                    if (underlyingType == typeof(short) || underlyingType == typeof(ushort))
                    {
                        value = (short)arg.Value;
                    }
                    else
                    {
                        value = arg;
                    }

                    // The value is converted to the enum's underlying type, whatever its width.
                    var enumValue = Enum.ToObject(typeof(TEnum), value) as Enum;
                    var result = Format(enumValue, format);
                    return result;
                }
                catch (InvalidCastException)
                {
                }
            }

            // A null argument or a caught InvalidCastException both end here with the empty
            // string.
            return string.Empty;
        }

        public string Format<TEnum>(TEnum? arg, string format = null) where TEnum : struct
        {
            if (arg.HasValue)
            {
                Type underlyingType = null;
                try
                {
                    underlyingType = Enum.GetUnderlyingType(typeof(TEnum));
                    object value;
                    if (underlyingType == typeof(short) || underlyingType == typeof(ushort))
                    {
                        value = Convert.ToInt16(arg.Value);
                    }
                    else
                    {
                        value = arg;
                    }

                    var enumValue = (TEnum)value as Enum;
                    var result = Format(enumValue, format);
                    return result;
                }
                catch (InvalidCastException)
                {
                }
            }

            return string.Empty;
        }
    }
}
