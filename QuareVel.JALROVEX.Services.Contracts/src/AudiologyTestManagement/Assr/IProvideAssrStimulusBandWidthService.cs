namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;

/// <summary>
/// Provides an interface providing information about assr stimulus types.
/// </summary>
public interface IProvideAssrStimulusBandWidthService
{
    /// <summary>
    /// Gets the stimulus band width text based on the <paramref name="assrAdaptiveMode"/>.
    /// </summary>
    /// <param name="assrAdaptiveMode">The flashdata value indicating the stimulus band width.</param>
    string GetAssrStimulusBandWidth(int? assrAdaptiveMode);
}
