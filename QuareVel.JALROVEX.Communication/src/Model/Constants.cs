namespace QuareVel.JALROVEX.Communication.Model;

/// <summary>Container class for constant values</summary>
public static class Constants
{
    /// <summary>The name for the logger channel.</summary>
    public static readonly string LoggerName = "Device.Communication";
}
