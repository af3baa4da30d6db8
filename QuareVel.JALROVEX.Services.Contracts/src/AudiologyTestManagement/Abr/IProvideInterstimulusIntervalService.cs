namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;

/// <summary>
/// Gets an interface providing information about the interstimulus interval.
/// </summary>
public interface IProvideInterstimulusIntervalService
{
    /// <summary>
    /// Gets the interstimulus interval value.
    /// </summary>
    /// <param name="interstimulusInterval">The stored interstimulus interval value.</param>
    int? GetInterstimulusInterval(int? interstimulusInterval);
}
