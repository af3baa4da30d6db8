/*
 * Supplies instrument details for a test record, taken from the instrument serial number on
 * Jalrovex test information. The serial is returned as text, mapped to a device type through a
 * table of inclusive serial ranges, or used to load the instrument and read its name. Every method
 * returns null when the test information is not Jalrovex or carries no serial.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.DeviceManagement.Serials;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Dto;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.InstrumentManagement.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.TestDetails;

internal class AsagTestDeviceInformationProviderService : IProvideTestInstrumentInformationService
{
    /// <summary>
    /// Each entry is (lowest serial, highest serial, label, display name), and both bounds are
    /// inclusive. The ranges do not overlap, so dictionary order does not affect matching. Serials
    /// in the gaps, such as 270_000 to 279_999, 360_000 to 379_999 or 460_000 to 529_999, match no
    /// entry.
    /// </summary>
    private readonly Dictionary<DeviceSerialBlock, (ulong, ulong, DeviceLabel, string)> _deviceSerialBlockRanges =
        new Dictionary<DeviceSerialBlock, (ulong, ulong, DeviceLabel, string)>
        {
            {
                DeviceSerialBlock.Sn1xxxxx,
                (100_000u, 199_999, DeviceLabel.Senti, "Senti")
            },
            {
                DeviceSerialBlock.Sn2xxxxx,
                (200_000u, 249_999, DeviceLabel.Sentiero, "Sentiero")
            },
            {
                DeviceSerialBlock.Sn25xxxx,
                (250_000u, 259_999, DeviceLabel.AuDX, "AuDX")
            },
            {
                DeviceSerialBlock.Sn26xxxx,
                (260_000u, 269_999, DeviceLabel.AuDXPro, "AuDX Pro")
            },
            {
                DeviceSerialBlock.Sn28xxxx,
                (280_000u, 289_999, DeviceLabel.SentieroScreening, "Sentiero Screening")
            },
            {
                DeviceSerialBlock.Sn29xxxx,
                (290_000u, 299_999, DeviceLabel.SentieroScreening2, "Sentiero Screening")
            },
            {
                DeviceSerialBlock.Sn3xxxxx,
                (300_000u, 349_999, DeviceLabel.SentieroAdvanced, "Sentiero Advanced")
            },
            {
                DeviceSerialBlock.Sn35xxxx,
                (350_000u, 359_999, DeviceLabel.NavProOne, "NavPro One")
            },
            {
                DeviceSerialBlock.Sn38xxxx,
                (380_000u, 389_999, DeviceLabel.SentieroAdvancedScreening, "Sentiero Advanced Screening")
            },
            {
                DeviceSerialBlock.Sn4xxxxx,
                (400_000u, 449_999, DeviceLabel.SentiDesktop, "Senti Desktop")
            },
            {
                DeviceSerialBlock.Sn45xxxx,
                (450_000u, 450_999, DeviceLabel.SentiDesktopFlex1, "Senti Desktop Flex")
            },
            {
                DeviceSerialBlock.Sn451xxx,
                (451_000u, 459_999, DeviceLabel.SentiDesktopFlex2, "Senti Desktop Flex")
            },
            {
                DeviceSerialBlock.Sn53xxxx,
                (530_000u, 539_999, DeviceLabel.SentieroDesktopSynedor, "Sentiero Desktop (Synedor)")
            },
            {
                DeviceSerialBlock.Sn55xxxx,
                (550_000u, 559_999, DeviceLabel.SentieroDesktop, "Sentiero Desktop")
            },
            {
                DeviceSerialBlock.Sn56xxxx,
                (560_000u, 569_999, DeviceLabel.AuDXProFlex, "AuDX Pro Flex")
            },
            {
                DeviceSerialBlock.Sn58xxxx,
                (580_000u, 589_999, DeviceLabel.SentieroDesktopScreening, "Sentiero Desktop Screening")
            },
            {
                DeviceSerialBlock.Sn7xxxxx,
                (700_000u, 799_999, DeviceLabel.Algo7i, "ALGO 7i")
            },
            {
                DeviceSerialBlock.Sn9xxxxx,
                (900_000u, 949_999, DeviceLabel.QScreen, "QSCREEN")
            },
            {
                DeviceSerialBlock.Sn95xxxx,
                (950_000u, 959_999, DeviceLabel.QDock, "QDock")
            }
        };

    private readonly ILoadInstrumentListService _instrumentLoadService;

    public AsagTestDeviceInformationProviderService(ILoadInstrumentListService instrumentLoadService)
    {
        // A missing loader fails at construction rather than at the first lookup of a friendly
        // name.
        _instrumentLoadService = instrumentLoadService ?? throw new ArgumentNullException(nameof(instrumentLoadService));
    }

    public string? GetInstrumentSerial(AudiologyTestInformation audiologyTestInformation,
        ITestInformation testDetailInformation)
    {
        // A type pattern and a null serial share one exit, so a non-Jalrovex record and a record
        // without a serial both yield null.
        if (testDetailInformation is not IJalrovexTestInformation asagTestInfo ||
            asagTestInfo.InstrumentSerialNumber is null)
        {
            return null;
        }

        return $"{asagTestInfo.InstrumentSerialNumber.Value}";
    }

    public string? GetDeviceTypeName(ITestInformation testDetailInformation)
    {
        if (testDetailInformation is not IJalrovexTestInformation asagTestInfo
            || asagTestInfo.InstrumentSerialNumber is null)
        {
            return null;
        }

        // For example, serial 265_432 falls within 260_000 to 269_999 and yields "AuDX Pro".
        var deviceType = GetDeviceTypeName((ulong)asagTestInfo.InstrumentSerialNumber.Value);

        // Any empty or whitespace name, including the null returned for an unmatched serial,
        // becomes null.
        return string.IsNullOrWhiteSpace(deviceType) ? null : deviceType;
    }

    public string? GetDeviceFriendlyName(ITestInformation testDetailInformation)
    {
        string? friendlyName = null;

        if (testDetailInformation is not IJalrovexTestInformation asagTestInfo ||
            asagTestInfo.InstrumentSerialNumber is null)
        {
            return null;
        }

        var instrumentSerial = asagTestInfo.InstrumentSerialNumber.Value;

        // Serial 0 skips the instrument lookup entirely, so the result stays null.
        if (instrumentSerial != 0)
        {
            var filter = new DtoInstrumentLoadFilter { Serial = $"{instrumentSerial}" };
            // The filter matches on the serial formatted as text.
            var instrumentLoadResult = _instrumentLoadService.LoadByFilter(filter);

            if (instrumentLoadResult.IsOperationSuccessful &&
                instrumentLoadResult.Entities.Any())
            {
                // When several instruments match, only the first one's name is used. A failed load
                // or an empty result leaves the name null.
                friendlyName = instrumentLoadResult.Entities.First().Instrument.Name;
            }
        }

        return friendlyName;
    }

    private string? GetDeviceTypeName(ulong deviceSerial)
    {
        // FirstOrDefault on the dictionary returns a default key/value pair when no range contains
        // the serial.
        var matchingId = _deviceSerialBlockRanges.FirstOrDefault(
            (i) => deviceSerial >= i.Value.Item1 && deviceSerial <= i.Value.Item2);

        // For the default pair, the tuple's Item4 is null, so an unmatched serial such as 275_000
        // returns null here.
        return matchingId.Value.Item4;
    }
}
