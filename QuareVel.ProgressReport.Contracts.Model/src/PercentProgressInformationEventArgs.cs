/*
 * Carries a progress description and a position on a fixed 0 to 100 scale; both constructors set
 * TotalSteps to 100, one taking a percent as given and the other converting a step count into a
 * percent.
 */
using System;

namespace QuareVel.ProgressReport.Contracts.Model;

public class PercentProgressInformationEventArgs : EventArgs
{
    public string Description { get; set; }

    public int TotalSteps { get; set; }

    public int CurrentStep { get; set; }

    public PercentProgressInformationEventArgs(string description, int currentStepPercent)
    {
        Description = description;
        TotalSteps = 100;
        CurrentStep = currentStepPercent;
    }

    public PercentProgressInformationEventArgs(string description, int totalSteps, int currentStep)
    {
        if (totalSteps <= 0)
            throw new ArgumentOutOfRangeException(nameof(totalSteps));
        if (currentStep > totalSteps)
            throw new ArgumentOutOfRangeException(nameof(currentStep));
        // For example, 3 of 8 steps gives 37.5, which the int cast truncates to 37.
        var perSteps = ((float)currentStep / totalSteps) * 100;
        Description = description;
        TotalSteps = 100;
        CurrentStep = (int)perSteps;
    }
}
