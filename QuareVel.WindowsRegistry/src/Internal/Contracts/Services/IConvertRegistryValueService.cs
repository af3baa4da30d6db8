/*
 * Contract for turning a raw registry value into a property's type.
 */
using System;
using Microsoft.Win32;

namespace QuareVel.WindowsRegistry.Internal.Contracts.Services;

internal interface IConvertRegistryValueService
{
    object? Convert(RegistryValueKind registryValueKind, Type targetType, object value);
}
