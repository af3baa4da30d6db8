namespace QuareVel.FileSystem.Windows.Model
{
#pragma warning disable S1118, SA1401 // Utility classes should not have public constructors
  /// <summary>
  /// This class contains all important constants.
  /// </summary>
  internal class FileSystemConst
  {
    /// <summary>
    /// The name of the logger for the assembly.
    /// </summary>
    public static readonly string FileSystemLoggerName = "FileSystem-Windows";
  }
}
#pragma warning restore S1118, SA1401 // Utility classes should not have public constructors
