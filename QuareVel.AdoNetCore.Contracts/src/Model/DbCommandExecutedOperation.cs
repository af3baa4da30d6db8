namespace QuareVel.AdoNetCore.Model;

/// <summary>
/// What the command execution service did with a command it reports as executed.
/// </summary>
public enum DbCommandExecutedOperation
{
    CommandExecution,
    Reader
}
