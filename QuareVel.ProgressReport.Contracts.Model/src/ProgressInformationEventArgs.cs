/*
 * Generic progress payload holding the ordered step sequence and the current step item instead of
 * numbers, plus an optional description and a caller-supplied context object.
 */
using System.Linq;

namespace QuareVel.ProgressReport.Contracts.Model;

public class ProgressInformationEventArgs<T>
{
    public object? Context { get; set; }
    public string? Description { get; set; }
    public IOrderedEnumerable<T>? TotalSteps { get; set; }
    public T? CurrentStep { get; set; }

    public ProgressInformationEventArgs(IOrderedEnumerable<T> totalSteps, T currentStep, string? description = null)
    {
        TotalSteps = totalSteps;
        CurrentStep = currentStep;
        Description = description;
    }

    public ProgressInformationEventArgs(object context, IOrderedEnumerable<T> totalSteps, T currentStep, string? description = null)
        : this(totalSteps, currentStep, description)
    {
        // Set after the chained constructor has filled the step and description fields.
        Context = context;
    }
}
