namespace QuareVel.PatientManagement.Model;

using System;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.RiskIndicatorManagement.Model;

/// <summary>
/// Entity holding one row of screening results per patient, with a result and the test Id behind it
/// for each ear and each test type. The members are virtual, so a proxying layer can override them.
/// </summary>
public class PatientScreeningInformation : IProvideEntityWithId
{
  #region virtual properties

  /// <summary>
  /// The identifier of the Screening Information.
  /// </summary>
  public virtual Guid Id { get; set; }

  /// <summary>
  /// Returns whether the patient is complete (all tests completed) or not (e.g. pass-by-risk).
  /// </summary>
  public virtual bool? IsPatientComplete { get; set; }

  /// <summary>
  /// Returns whether the patient is on the working list of the facility.
  /// </summary>
  public virtual bool? IsOnWorkingList { get; set; }

  /// <summary>
  /// Returns the reason why the patient is not on the working list.
  /// </summary>
  public virtual int WorkListRemovalReason { get; set; }

  /// <summary>
  /// Returns when the change of the list affiliation occurred.
  /// </summary>
  public virtual DateTime? WorkListChangeTimestamp { get; set; }

  /// <summary>
  /// Returns who changed the list affiliation.
  /// </summary>
  public virtual Guid? WorkListChangeUserId { get; set; }

  /// <summary>
  /// Returns the overall risk indicator of the patient.
  /// </summary>
  public virtual RiskIndicatorValueType? OverallRiskIndicator { get; set; }

  /// <summary>
  /// Returns whether comments were added or not.
  /// </summary>
  public virtual bool? HasComments { get; set; }

  /// <summary>
  /// Each result is paired with the Id of the test it came from. A null result means no screening
  /// of that type is recorded for that ear.
  /// </summary>
  public virtual AudiologyTestResult? LeftEarAbrScreeningResult { get; set; }
  public virtual Guid? LeftEarAbrScreeningTestId { get; set; }
  public virtual AudiologyTestResult? RightEarAbrScreeningResult { get; set; }
  public virtual Guid? RightEarAbrScreeningTestId { get; set; }

  /// <summary>
  /// The DPOAE, TEOAE, ASSR and AEPS pairs follow the same left/right result and test Id pattern as
  /// ABR. A new test type needs all four members.
  /// </summary>
  public virtual AudiologyTestResult? LeftEarDpoaeScreeningResult { get; set; }
  public virtual Guid? LeftEarDpoaeScreeningTestId { get; set; }
  public virtual AudiologyTestResult? RightEarDpoaeScreeningResult { get; set; }
  public virtual Guid? RightEarDpoaeScreeningTestId { get; set; }

  public virtual AudiologyTestResult? LeftEarTeoaeScreeningResult { get; set; }
  public virtual Guid? LeftEarTeoaeScreeningTestId { get; set; }
  public virtual AudiologyTestResult? RightEarTeoaeScreeningResult { get; set; }
  public virtual Guid? RightEarTeoaeScreeningTestId { get; set; }

  public virtual AudiologyTestResult? LeftEarAssrScreeningResult { get; set; }
  public virtual Guid? LeftEarAssrScreeningTestId { get; set; }
  public virtual AudiologyTestResult? RightEarAssrScreeningResult { get; set; }
  public virtual Guid? RightEarAssrScreeningTestId { get; set; }

  public virtual AudiologyTestResult? LeftEarAepsScreeningResult { get; set; }
  public virtual Guid? LeftEarAepsScreeningTestId { get; set; }
  public virtual AudiologyTestResult? RightEarAepsScreeningResult { get; set; }
  public virtual Guid? RightEarAepsScreeningTestId { get; set; }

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
