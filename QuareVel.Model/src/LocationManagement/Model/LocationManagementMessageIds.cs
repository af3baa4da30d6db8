namespace QuareVel.LocationManagement.Model;

using System;

/// <summary>
/// Message identifiers for location messages.
/// </summary>
public static class LocationManagementMessageIds
{
  /// <summary>
  /// Unlike the message Ids below, this is an expression-bodied property, so every read builds a
  /// new Guid of the same value.
  /// </summary>
  public static Guid CategoryId => new("D9881167-F279-497A-9203-0564CFB45565");

  /// <summary>
  /// Failed to save a location type due to a database constraint violation
  /// because the location type code is already used by another location type
  /// on the facility.
  /// </summary>
  public static Guid LocationTypeSaveFailedLocationTypeCodeDuplicated { get; } = new("BDA8BC56-1084-49A9-B94F-E47CCDB57AC0");

  /// <summary>
  /// Failed to delete a location due to a database constraint violation because the
  /// location type is referenced by one or more facilities.
  /// </summary>
  public static Guid DeleteLocationFailedLocationInUseByFacility { get; } = new("0781F36E-F1D8-427D-866A-130E3D231307");

  /// <summary>
  /// The operation failed due to other database errors.
  /// </summary>
  public static Guid GeneralDatabaseFailure { get; } = new("DE54FB7A-14AB-4D0B-868D-C11BB9FF39BE");

  /// <summary>
  /// The operation failed due to an concurrency error in the database.
  /// </summary>
  public static Guid ConcurrencyFailure { get; } = new("67B4BA29-1765-4787-881D-BE284E206B6B");

  /// <summary>
  /// The operation failed due to other general reasons.
  /// </summary>
  public static Guid GeneralFailure { get; } = new("6DA37B01-B899-4193-A64D-F05802994081");

}
