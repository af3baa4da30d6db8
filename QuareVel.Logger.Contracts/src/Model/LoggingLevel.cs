/*
 * Level names plus Off, with implicit values Debug 0 through Off 4.
 */
namespace QuareVel.Logger.Contracts.Model;

public enum LoggingLevel
{
    Debug,

    Error,

    Warning,

    Info,

    Off
}
