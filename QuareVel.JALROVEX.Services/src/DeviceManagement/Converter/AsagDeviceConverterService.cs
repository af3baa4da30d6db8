/*
 * Builds a new Instrument record from an AsagDevice, copying identity, version and language fields
 * one to one, and casts the device type and manufacturer code to nullable numeric types.
 */
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Converter;
using QuareVel.InstrumentManagement.Model;
using System;

namespace QuareVel.JALROVEX.Services.DeviceManagement.Converter
{
    internal class AsagDeviceConverterService : IConvertAsagDeviceService
    {
        public Instrument Convert(AsagDevice asagDevice)
        {
            // LastConnected is left unset here, and the registration service stamps it after
            // conversion.
            return new Instrument
            {
                DeviceType = (ushort?)asagDevice.DeviceType,
                Serial = asagDevice.Serial,
                Manufacturer = (short?)asagDevice.ManufacturerCode,
                Name = asagDevice.Name,
                HardwareVersion = asagDevice.HardwareVersion,
                SoftwareVersion = asagDevice.FirmwareVersion,
                FirmwareBuildNumber = asagDevice.FirmwareBuild,
                LanguagePackName = asagDevice.SupportedLanguages,
            };
        }
    }
}
