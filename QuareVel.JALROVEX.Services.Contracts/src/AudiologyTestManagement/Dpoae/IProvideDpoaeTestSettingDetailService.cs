namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Dpoae;

/// <summary>
/// Provides an interface able to show queries from the dpoae test settings flashdata.
/// </summary>
public interface IProvideDpoaeTestSettingDetailService
{
    /// <summary>
    /// Gets whether the test was frequency modulated Dpoae.
    /// </summary>
    /// <param name="dpoaeTestSettings">The test settings flashdata value.</param>
    bool? IsFrequencyModulated(int? dpoaeTestSettings);

    /// <summary>
    /// Gets the text describing the state of frequency modulated.
    /// </summary>
    /// <param name="dpoaeTestSettings">The test settings flashdata value.</param>
    string IsFrequencyModulatedText(int? dpoaeTestSettings);

    /// <summary>
    /// Gets whether the multi channel feature was on.
    /// </summary>
    /// <param name="dpoaeTestSettings">The test settings flashdata value.</param>
    bool? IsMultiChannel(int? dpoaeTestSettings);

    /// <summary>
    /// Gets the text describing the state of multi channel.
    /// </summary>
    /// <param name="dpoaeTestSettings">The test settings flashdata value.</param>
    string IsMultiChannelText(int? dpoaeTestSettings);

    /// <summary>
    /// Gets whether the condition as fast as possible.
    /// </summary>
    /// <param name="dpoaeTestSettings">The test settings flashdata value.</param>
    bool? IsAsFastAsPossible(int? dpoaeTestSettings);

    /// <summary>
    /// Gets the text describing the state of condition as fast as possible.
    /// </summary>
    /// <param name="dpoaeTestSettings">The test settings flashdata value.</param>
    string IsAsFastAsPossibleText(int? dpoaeTestSettings);
}
