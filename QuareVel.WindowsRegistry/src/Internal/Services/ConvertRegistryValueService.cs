/*
 * Converts registry String values to Guid, string or bool targets; anything else passes through
 * unchanged.
 */
using System;
using Microsoft.Win32;
using QuareVel.WindowsRegistry.Internal.Contracts.Services;

namespace QuareVel.WindowsRegistry.Internal.Services;

public class ConvertRegistryValueService : IConvertRegistryValueService
{
    public object? Convert(RegistryValueKind registryValueKind, Type targetType, object value)
    {
        if (registryValueKind == RegistryValueKind.String)
        {
            // Text that is not a valid Guid falls through and is returned unchanged.
            if (targetType == typeof(Guid) && Guid.TryParse((string)value, out var guid))
            {
                return guid;
            }

            if (targetType == typeof(string))
            {
                return System.Convert.ToString(value);
            }

            // Text such as "true" or "False" parses directly; otherwise numeric text is tried.
            if (targetType == typeof(bool))
            {
                if (bool.TryParse((string)value, out var boolValue))
                {
                    return boolValue;
                }

                // Numeric text maps nonzero to true and zero to false, e.g. "2" gives true.
                if (int.TryParse((string)value, out var intValue))
                {
                    var convertedValue = System.Convert.ChangeType(intValue, typeof(bool));

                    return convertedValue;
                }
            }
        }

        return value;
    }
}
