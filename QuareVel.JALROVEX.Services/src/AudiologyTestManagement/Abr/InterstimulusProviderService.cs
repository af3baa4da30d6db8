/*
 * Converts an interstimulus interval into a rate by dividing 16000 by it. Null passes through
 * unchanged.
 */
using System;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr;

/// <summary>
/// Service that provides the interstimulus interval.
/// </summary>
internal class InterstimulusProviderService : IProvideInterstimulusIntervalService
{
    /// <inheritdoc cref="IProvideInterstimulusIntervalService"/>
    public int? GetInterstimulusInterval(int? interstimulusInterval)
    {
        // This check must come first so that the division below never divides by zero. A null
        // value is not equal to zero and falls through to the next check.
        if (interstimulusInterval == 0)
            throw new ArgumentException("Interstimulus interval cannot be zero.", nameof(interstimulusInterval));

        if (interstimulusInterval is null)
            return interstimulusInterval;

        // Integer division truncates, so an interval of 300 gives 16000 / 300 = 53.
        int? rate = 16000 / interstimulusInterval;

        return rate.Value;
    }
}
