using System;
using QuareVel.PatientManagement.Contracts.Model;
using QuareVel.UserManagement.Contracts.Model;

namespace QuareVel.PatientManagement.Model;

/// <summary>
/// A status entry recorded for a patient, optionally with a user and facility. The per-ear results
/// and codes are kept as plain ints and strings, not typed values.
/// </summary>
public class PatientStatusInformation : IProvidePatientReference, IProvideOptionalUserReference, IProvideOptionalUserName
{
  #region virtual properties

  /// <summary>
  /// The Id of this patient status.
  /// </summary>
  public virtual Guid Id { get; set; }

  /// <summary>
  /// The Id of the patient in whose context this test was recorded.
  /// </summary>
  public virtual Guid PatientId { get; set; }

  /// <summary>
  /// The Id of the facility on which the status was recorded.
  /// </summary>
  public virtual Guid? FacilityId { get; set; }

  /// <summary>
  /// Returns the user account Id.
  /// </summary>
  public virtual Guid? UserAccountId { get; set; }

  /// <summary>
  /// Returns the user name.
  /// </summary>
  public virtual string UserName { get; set; }

  /// <summary>
  /// Returns the user role.
  /// </summary>
  public virtual int? Role { get; set; }

  /// <summary>
  /// Returns the user role name.
  /// </summary>
  public virtual string RoleName { get; set; }

  /// <summary>
  /// Returns the attendance of the baby.
  /// </summary>
  public virtual int? Attendance { get; set; }

  /// <summary>
  /// Returns the reassessment.
  /// </summary>
  public virtual int? Reassessment { get; set; }

  /// <summary>
  /// Returns the test result of the left ear.
  /// </summary>
  public virtual int? ResultLeftEar { get; set; }

  /// <summary>
  /// Returns the test result of the right ear.
  /// </summary>
  public virtual int? ResultRightEar { get; set; }

  /// <summary>
  /// Returns the ICD code for the left ear.
  /// </summary>
  public virtual string IcdCodeLeftEar { get; set; }

  /// <summary>
  /// Returns the ICD code of the right ear.
  /// </summary>
  public virtual string IcdCodeRightEar { get; set; }

  /// <summary>
  /// Returns the comment.
  /// </summary>
  public virtual string Comment { get; set; }

  /// <summary>
  /// Returns the test references.
  /// </summary>
  public virtual byte[] TestReferences { get; set; }

  /// <summary>
  /// Returns the creation date.
  /// </summary>
  public virtual DateTime? StatusCreationDate { get; set; }

  /// <summary>
  /// Returns the creation timestamp of the entity.
  /// </summary>
  public virtual DateTime Created { get; set; }

  /// <summary>
  /// Returns the modification timestamp of the entity.
  /// </summary>
  public virtual DateTime Modified { get; set; }

  /// <summary>
  /// Returns the site Id.
  /// </summary>
  public virtual Guid? SiteId { get; set; }

  #endregion

}
