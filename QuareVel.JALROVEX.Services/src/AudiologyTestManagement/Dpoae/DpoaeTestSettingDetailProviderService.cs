/*
 * Decodes a packed DPOAE test-settings integer into individual flags. Each flag has a nullable
 * bool accessor and a text variant that maps true to enabled, false to disabled, and a null input
 * to not applicable. Each text method calls its bool counterpart, so both read the same bit of the
 * private flag enum.
 */
using System;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Dpoae;

internal class DpoaeTestSettingDetailProviderService : Contracts.AudiologyTestManagement.Dpoae.IProvideDpoaeTestSettingDetailService
{
    /// <summary>
    /// A null input stays null rather than being read as false, so callers can tell that a setting
    /// is missing from one that is off.
    /// </summary>
    public bool? IsFrequencyModulated(int? dpoaeTestSettings)
    {
        if (dpoaeTestSettings == null)
        {
            return null;
        }

        // This tests bit 0. For example, settings 10 (binary 1010) give false here, while
        // IsMultiChannel and IsAsFastAsPossible both give true.
        return (dpoaeTestSettings & (int)DpoaeTestSetting.IsDpoaeFrequencyModulated) != 0;
    }

    public string IsFrequencyModulatedText(int? dpoaeTestSettings)
    {
        if (dpoaeTestSettings == null)
        {
            return Resources.StringResources.Common_NotApplicable;
        }

        // The value has already been checked for null above, so the bool accessor returns true or
        // false here.
        var isMultiChannel = IsFrequencyModulated(dpoaeTestSettings.Value);

        if (isMultiChannel != null)
        {
            return isMultiChannel.Value ? 
                Resources.StringResources.Common_Enabled : 
                Resources.StringResources.Common_Disabled;
        }
        else
        {
            return Resources.StringResources.Common_NotApplicable;
        }
    }

    public bool? IsMultiChannel(int? dpoaeTestSettings)
    {
        if (dpoaeTestSettings == null)
        {
            return null;
        }

        // This tests bit 1; settings 2 or 3 both count as multi-channel.
        return (dpoaeTestSettings & (int)DpoaeTestSetting.IsMultiFrequencyDpoae) != 0;
    }

    public string IsMultiChannelText(int? dpoaeTestSettings)
    {
        if (dpoaeTestSettings == null)
        {
            return Resources.StringResources.Common_NotApplicable;
        }

        var isMultiChannel = IsMultiChannel(dpoaeTestSettings.Value);

        if (isMultiChannel != null)
        {
            return isMultiChannel.Value ?
                Resources.StringResources.Common_Enabled :
                Resources.StringResources.Common_Disabled;
        }
        else
        {
            return Resources.StringResources.Common_NotApplicable;
        }
    }

    /// <summary>
    /// This tests bit 3; for example, settings 8 gives true, and 4 (bit 2) gives false.
    /// </summary>
    public bool? IsAsFastAsPossible(int? dpoaeTestSettings)
    {
        if (dpoaeTestSettings == null)
        {
            return null;
        }

        return (dpoaeTestSettings & (int)DpoaeTestSetting.AsFastAsPossible) != 0;
    }

    public string IsAsFastAsPossibleText(int? dpoaeTestSettings)
    {
        if (dpoaeTestSettings == null)
        {
            return Resources.StringResources.Common_NotApplicable;
        }

        var isMultiChannel = IsAsFastAsPossible(dpoaeTestSettings.Value);

        if (isMultiChannel != null)
        {
            return isMultiChannel.Value ?
                Resources.StringResources.Common_Enabled :
                Resources.StringResources.Common_Disabled;
        }
        else
        {
            return Resources.StringResources.Common_NotApplicable;
        }
    }

    /// <summary>
    /// The bit positions define the layout of the settings integer; changing a shift changes how
    /// stored settings are read.
    /// </summary>
    [Flags]
    private enum DpoaeTestSetting : ushort
    {
        IsDpoaeFrequencyModulated = 1 << 0,
        IsMultiFrequencyDpoae = 1 << 1,
        IsPreconfiguredTestTime = 1 << 2,
        AsFastAsPossible = 1 << 3
    }

}
