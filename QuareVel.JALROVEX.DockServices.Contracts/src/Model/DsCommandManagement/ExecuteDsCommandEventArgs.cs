/*
 * Carries a command description and a completion percentage, both fixed at construction, in a
 * cancelable event argument.
 */
using System.ComponentModel;

namespace QuareVel.JALROVEX.DockServices.Contracts.Model.DsCommandManagement;

/// <summary>
/// Inherits the settable Cancel flag from CancelEventArgs, so an event handler can ask the raiser
/// to stop.
/// </summary>
public class ExecuteDsCommandEventArgs : CancelEventArgs
{
    public string CommandDescription { get; }
    public int PercentageComplete { get;  }

    public ExecuteDsCommandEventArgs(string commandDescription, int percentageComplete)
    {
        CommandDescription = commandDescription;
        PercentageComplete = percentageComplete;
    }
}
