namespace QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

using System.Collections.Generic;
using QuareVel.ProgressReport.Contracts.Model;

/// <summary>
/// Gets the <see cref="EventArgs"/> for asag device updates.
/// </summary>
public class AsagDeviceSynchronizationEventArgs : EventArgs
{
    /// <summary>
    /// Gets the synchronization context.
    /// </summary>
    public IAsagDeviceSynchronizationContext Context { get; }

    /// <summary>
    /// Gets the total steps.
    /// </summary>
    public IEnumerable<AsagDeviceSynchronizationProgressStep> TotalSteps { get; }

    /// <summary>
    /// Gets the current step.
    /// </summary>
    public AsagDeviceSynchronizationProgressStep CurrentStep { get; }

    /// <summary>
    /// Gets the current step progress.
    /// </summary>
    public PercentProgressInformationEventArgs? CurrentStepProgress { get; }
    /// <summary>
    /// Initializes a new instance of the <see cref="AsagDeviceSynchronizationEventArgs"/> class.
    /// </summary>
    /// <param name="context">The synchronization context.</param>
    /// <param name="totalSteps">The total steps.</param>
    /// <param name="currentStep">The current step.</param>
    /// <param name="currentStepProgress">The current step progress.</param>
    public AsagDeviceSynchronizationEventArgs(IAsagDeviceSynchronizationContext context, IEnumerable<AsagDeviceSynchronizationProgressStep> totalSteps, AsagDeviceSynchronizationProgressStep currentStep, PercentProgressInformationEventArgs? currentStepProgress = default)
    {
        // The arguments are stored as given, with no null checks or copying, so a lazily evaluated
        // totalSteps is enumerated again on each read.
        Context = context;
        TotalSteps = totalSteps;
        CurrentStep = currentStep;
        // Stays null unless the caller supplies it, so handlers must allow for a step that reports
        // no percentage.
        CurrentStepProgress = currentStepProgress;
    }
}
