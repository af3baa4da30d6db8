namespace QuareVel.JobManagement;

using System;

public static class JobManagementMessageIds
{
  /// <summary>
  /// Built fresh on every read, but the value never changes.
  /// </summary>
  public static Guid CategoryId => new("6B269C6D-DD3E-4B43-ACCF-DEAF966D1968");

  /// <summary>
  /// Some data stores for persistence failed to load.
  /// </summary>
  public static Guid JobLoadDataStoreFailure { get; } = new("459D292B-43BF-46EC-BF4D-CAC698BE6091");
  /// <summary>
  /// Some data stores for persistence failed to save.
  /// </summary>
  public static Guid JobSaveDataStoreFailure { get; } = new("2109BBAF-79F3-4368-9B65-1717AAB19CAD");

}
