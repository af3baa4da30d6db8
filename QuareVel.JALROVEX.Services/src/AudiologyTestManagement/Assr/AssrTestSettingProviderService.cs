/*
 * Parses a raw ASSR settings block read from device flash into an AssrSetting. Fixed byte offsets
 * held in fields say where each value sits, and every value is read through the injected
 * converter's ToUInt8, ToInt8, ToUInt16 and ToString calls. How bytes 16 and 17 are read depends
 * on the firmware version. Bytes 20 to 41 hold the test name as UTF-16 text.
 */
using System;
using System.Linq;
using System.Text;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Assr;

internal class AssrTestSettingProviderService : IProvideAssrTestSettingService
{
    private readonly IConvertFlashToPcDataValueService _dataConverterService;

    /// <summary>
    /// Each byte offset is written as the previous offset plus that field's width. Version is at 0,
    /// criterion at 1, frequency flag at 2, level flag at 4, crit flag at 6, mask level at 7 and
    /// timeout at 8. Start, minimum and maximum level follow at 10, 12 and 14, and adaptive mode at
    /// 16.
    /// </summary>
    private readonly int _assrSettingOffsetVersion = 0;
    private readonly int _assrSettingOffsetCriterion = 0 + 1;
    private readonly int _assrSettingOffsetFrequencyFlag = 0 + 2;
    private readonly int _assrSettingOffsetLevelFlag = 2 + 2;
    private readonly int _assrSettingOffsetCritFlag = 4 + 2;
    private readonly int _assrSettingOffsetMaskLevel = 6 + 1;
    private readonly int _assrSettingOffsetTimeout = 7 + 1;
    private readonly int _assrSettingOffsetStartLevel = 8 + 2;
    private readonly int _assrSettingOffsetMinimumLevel = 10 + 2;
    private readonly int _assrSettingOffsetMaximumLevel = 12 + 2;
    private readonly int _assrSettingOffsetAdaptiveMode = 14 + 2;

    /// <summary>
    /// Minimum noise, at 17, is read only for firmware 6090 and later. N40Hz4Freqs, at 18, is read
    /// for every firmware version.
    /// </summary>
    private readonly int _assrSettingOffsetMinimumNoise = 16 + 1;
    private readonly int _assrSettingOffsetN40Hz4Freqs = 17 + 1;

    /// <summary>
    /// The name occupies bytes 20 through 41, which is 22 bytes or 11 UTF-16 characters. That is
    /// why 42 is the minimum block length.
    /// </summary>
    private readonly int _assrSettingOffsetTestName = 20;
    private readonly int _assrSettingLengthTestName = 22;

    public AssrTestSettingProviderService(
        IConvertFlashToPcDataValueService dataConverterService)
    {
        // Construction fails at once with ArgumentNullException if no converter is supplied.
        _dataConverterService = dataConverterService ?? throw new ArgumentNullException(nameof(dataConverterService));
    }

    /// <inheritdoc cref="IProvideAssrTestSettingService"/>
    public AssrSetting GetAssrSetting(byte[] assrSettings, int? firmwareVersion)
    {
        // A block shorter than 42 bytes cannot hold the name region, so no setting is produced and
        // the method returns null.
        if (assrSettings is not null && assrSettings.Length < 42)
        {
            return null;
        }

        // Reads the fields shared by all firmware versions. LevelFlag widens its 16-bit read to
        // uint.
        var setting = new AssrSetting
        {
            Version = _dataConverterService.ToUInt8(assrSettings, _assrSettingOffsetVersion),
            CriterionAndRate = _dataConverterService.ToUInt8(assrSettings, _assrSettingOffsetCriterion),
            Band = _dataConverterService.ToUInt8(assrSettings, _assrSettingOffsetCriterion),
            FrequencyFlag = _dataConverterService.ToUInt16(assrSettings, _assrSettingOffsetFrequencyFlag),
            LevelFlag = (uint)_dataConverterService.ToUInt16(assrSettings, _assrSettingOffsetLevelFlag),
            Criterion = _dataConverterService.ToUInt8(assrSettings, _assrSettingOffsetCritFlag),
            MaskLevel = _dataConverterService.ToInt8(assrSettings, _assrSettingOffsetMaskLevel),
            Timeout = _dataConverterService.ToUInt16(assrSettings, _assrSettingOffsetTimeout),
            StartLevel = _dataConverterService.ToUInt16(assrSettings, _assrSettingOffsetStartLevel),
            MinimumLevel = _dataConverterService.ToUInt16(assrSettings, _assrSettingOffsetMinimumLevel),
            MaximumLevel = _dataConverterService.ToUInt16(assrSettings, _assrSettingOffsetMaximumLevel)
        };

        // A null firmware version compares false here and takes the older layout. From 6090 on,
        // offsets 16 and 17 are separate one-byte fields. Before that, offset 16 is read as one
        // 16-bit adaptive mode and there is no minimum noise.
        if (firmwareVersion >= 6090)
        {
            setting.AdaptiveMode = _dataConverterService.ToUInt8(assrSettings, _assrSettingOffsetAdaptiveMode);
            setting.MinimumNoise = _dataConverterService.ToUInt8(assrSettings, _assrSettingOffsetMinimumNoise);
        }
        else
        {
            setting.AdaptiveMode = _dataConverterService.ToUInt16(assrSettings, _assrSettingOffsetAdaptiveMode);
            setting.MinimumNoise = null;
        }

        // Read after the branch so it sits at offset 18 under both layouts.
        setting.N40Hz4Freqs = _dataConverterService.ToUInt16(assrSettings, _assrSettingOffsetN40Hz4Freqs);

        // Skip and Take copy exactly bytes 20 to 41 when the block has at least 42 bytes. A null
        // block gives a null array through the null-conditional operator.
        var testNameBytes = assrSettings?.Skip(_assrSettingOffsetTestName).Take(_assrSettingLengthTestName).ToArray();
        // The name bytes are decoded with UnicodeEncoding.Unicode, which is UTF-16 little-endian.
        setting.Name = _dataConverterService.ToString(testNameBytes, UnicodeEncoding.Unicode);

        return setting;
    }
}
