namespace QuareVel.JobManagement;

using System;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Provides basic information about a job. It is not intendend to provide
/// further functionality as used in BLL or GUI layers. Information
/// here is not persistent.
/// </summary>
[DebuggerDisplay("${Name}")]
public class JobInformation
{
  /// <summary>
  /// A delegate that is called to check whether a job should be automatically
  /// executed on startup. Used only when needed for the job.
  /// </summary>
  public Func<JobRequirementState> IsExecutionRequired;

  /// <summary>
  /// The signature of the job. This is a globally unique identifier 
  /// used to distinguish different jobs and also to check whether
  /// a job is still supported.
  /// </summary>
  public Guid Signature { get; set; }

  /// <summary>
  /// The version of the job. This should be incremented whenever the
  /// job requires to have been run again. If only persistent data
  /// structures change is necessary to rerun the job (because of
  /// new capabilities) then the version can remain the same. The
  /// version should be in the format 'n.m.o.p' which can be stored
  /// in the database in binary representation easily.
  /// </summary>
  public string Version { get; set; }

  /// <summary>
  /// A localized name of the job.
  /// </summary>
  public string Name { get; set; }

  /// <summary>
  /// A localized description of the job.
  /// </summary>
  public string Description { get; set; }

  /// <summary>
  /// Set to if the job is to be executed automatically on
  /// application startup. Typically required for maintenance tasks.
  /// </summary>
  public bool IsAutomaticExecution { get; set; }

  /// <summary>
  /// Required privileges for the selection of the job.
  /// </summary>
  public IEnumerable<Guid> AccessPermissions { get; set; }

  /// <summary>
  /// Optional jobs required for this job that are to be executed before this
  /// job runs.
  /// </summary>
  public IEnumerable<Guid> DependencyIds { get; set; }
}
