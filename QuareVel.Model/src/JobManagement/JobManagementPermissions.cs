namespace QuareVel.JobManagement;

using System;

/// <summary>
/// The permission Guid has to stay fixed, because granted privileges refer to it.
/// </summary>
public static class JobManagementPermissions
{
  /// <summary>
  /// An operator is allowed to run maintenance jobs.
  /// </summary>
  public static Guid RunMaintenanceJobs { get; } = new("A7412E8A-D05E-4755-B744-74CB6F764B80");
}
