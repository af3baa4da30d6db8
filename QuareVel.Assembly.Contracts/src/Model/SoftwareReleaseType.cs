namespace QuareVel.Assembly.Contracts.Model;

/// <summary>
///     Represents the type of software release, indicating the stage or purpose of the release.
/// </summary>
public enum SoftwareReleaseType
{
  /// <summary>
  ///     Represents a software release type for ongoing development, typically unstable and not intended for end-users.
  /// </summary>
  Development,

  /// <summary>
  ///     Represents a software release type that is built nightly and contains the latest changes from the development
  ///     branch.
  /// </summary>
  Nightly,

  /// <summary>
  ///     Represents an evaluation software release type.
  /// </summary>
  /// <remarks>
  ///     This type of software is typically used for trial purposes and may have limited features
  ///     or time-restricted usage.
  /// </remarks>
  Evaluation,

  /// <summary>
  ///     Represents a software release type indicating that the software is in a beta phase.
  ///     This means the software is in pre-release testing, and may still contain bugs or incomplete features.
  /// </summary>
  Beta,

  /// <summary>
  ///     Represents a software release type that is a release candidate.
  ///     A release candidate is a version of software that is close to release,
  ///     but may still contain minor issues that need to be addressed before the official release.
  /// </summary>
  RC,

  /// <summary>
  ///     Represents a software release type that is a stable release.
  ///     This type indicates that the software has undergone the necessary testing
  ///     and is considered stable for general use.
  /// </summary>
  Release
}
