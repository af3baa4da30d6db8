namespace QuareVel.JobManagement;

using System;

/// <summary>
/// Contains data of a job relevant to its execution and status.
/// </summary>
public class JobExecutionInformation : IProvideEntityWithId
{
  #region constructors

  /// <summary>
  /// Parameterless constructor, used when the entity is materialised from storage.
  /// </summary>
  public JobExecutionInformation()
  {
  }

  /// <summary>
  /// Starts a new execution record for the given job. It copies the job's signature and version so
  /// a later run can compare against them, and sets an empty result because the job has not run
  /// yet. A null jobInformation throws a NullReferenceException.
  /// </summary>
  public JobExecutionInformation(JobInformation jobInformation)
    : this()
  {
    this.Id = Guid.NewGuid();
    this.Signature = jobInformation.Signature;
    this.Version = jobInformation.Version;
    this.Result = JobExecutionResult.Empty;
  }

  #endregion


  #region virtual properties

  /// <summary>
  /// The Id of the database entity record.
  /// </summary>
  public virtual Guid Id { get; set; }

  /// <summary>
  /// The signature of the job. This is a globally unique identifier 
  /// used to distinguish different jobs and also to check whether
  /// a job is still supported.
  /// </summary>
  public virtual Guid Signature { get; set; }

  /// <summary>
  /// The version of the job that was the last to run.
  /// </summary>
  public virtual string Version { get; set; }

  /// <summary>
  /// The execution result of the last run of the job.
  /// </summary>
  public virtual JobExecutionResult? Result { get; set; }

  /// <summary>
  /// A data structure that contains diagnostic information about the
  /// last execution. The format is not standardized.
  /// </summary>
  public virtual string DiagnosticData { get; set; }

  /// <summary>
  /// Returns the creation timestamp of the entity.
  /// </summary>
  public virtual DateTime Created { get; set; }

  /// <summary>
  /// Returns the modification timestamp of the entity.
  /// </summary>
  public virtual DateTime Modified { get; set; }

  #endregion

}
