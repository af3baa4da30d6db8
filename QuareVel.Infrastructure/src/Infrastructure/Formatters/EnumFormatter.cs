using System;

namespace QuareVel.Infrastructure.Formatters
{
    /// <summary>
    /// Plug into string.Format as provider so that enum arguments are printed by their member name.
    /// </summary>
    public class EnumFormatter : IFormatProvider, ICustomFormatter
    {
        #region ICustomFormatter protocol conformance

        public object GetFormat(Type formatType)
        {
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
            Enum enumArg = arg as Enum;
            if (enumArg != null)
            {
                return string.IsNullOrEmpty(format) ? Format(enumArg) : enumArg.ToString(format);
            }

            IFormattable formattable = arg as IFormattable;
            if (formattable != null)
            {
                return formattable.ToString(format, null);
            }

            return arg != null ? arg.ToString() : string.Empty;
        }

        public static string Format(Enum enumElement, string format = null)
        {
            string returnValue = null;

            // Always true, because returnValue was just set to null.
            if (string.IsNullOrEmpty(returnValue))
            {
                if (enumElement != null)
                {
                    // Enum.GetName returns null for values with no matching member, for example
                    // combined flags; ToString then gives the composite or numeric text.
                    returnValue = Enum.GetName(enumElement.GetType(), enumElement);

                    if (string.IsNullOrEmpty(returnValue))
                    {
                        returnValue = enumElement.ToString();
                    }
                }
            }

            if (!string.IsNullOrEmpty(format))
            {
                // The format is a composite pattern with a {0} slot, e.g. "State: {0}" gives
                // "State: Ready".
                returnValue = string.Format(format, returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Converts an integer enter an enumeration value to a string representation
        /// </summary>
        /// <typeparam name="TEnum">Enumeration type</typeparam>
        /// <param name="arg">Integer value which represents an enumeration value</param>
        /// <param name="format">Format specification (e.g. for localization, can be null)</param>
        /// <returns>String representation for the specified enumeration value</returns>
        public static string Format<TEnum>(int? arg, string format = null) where TEnum : struct
        {
            if (arg.HasValue)
            {
                Type typeOfEnum = null;

                // Handle enumeration types with different underlying size
                try
                {
                    typeOfEnum = Enum.GetUnderlyingType(typeof (TEnum));

                    object enumValue;
                    // Enums based on short or ushort need a boxed short; the unbox to TEnum throws
                    // InvalidCastException for a boxed int of the wrong size.
                    if (typeOfEnum == typeof (short) || typeOfEnum == typeof (ushort))
                    {
                        // The cast to short is unchecked, so values outside its range wrap
                        // silently.
                        enumValue = (short)arg.Value;
                    }
                    else
                    {
                        // Enum.ToObject yields a boxed TEnum for any underlying type.
                        enumValue = Enum.ToObject(typeof (TEnum), arg.Value);
                    }

                    return Format(((TEnum)enumValue) as Enum, format);
                }
                catch (InvalidCastException)
                {
                }
            }

            return string.Empty;
        }

        public static string Format<TEnum>(TEnum? arg, string format = null) where TEnum : struct
        {
            if (arg.HasValue)
            {
                Type typeOfEnum = null;

                // Handle enumeration types with different underlying size
                try
                {
                    typeOfEnum = Enum.GetUnderlyingType(typeof (TEnum));

                    object enumValue;
                    if (typeOfEnum == typeof (short) || typeOfEnum == typeof (ushort))
                    {
                        // Convert.ToInt16 throws OverflowException for ushort values above 32767,
                        // which is not caught here.
                        enumValue = Convert.ToInt16(arg.Value);
                    }
                    else
                    {
                        // Boxed arg already holds a TEnum, so the unbox always matches the type.
                        enumValue = arg;
                    }

                    return Format(((TEnum)enumValue) as Enum, format);
                }
                catch (InvalidCastException)
                {
                }
            }

            return string.Empty;
        }
        #endregion
    }
}
