/*
 * Provides fixed GUID signatures for the Australian race type options, one static readonly field
 * per option.
 */
namespace QuareVel.PatientManagement.Model.RaceTypes;

using System;

/// <summary>
/// Australian race type signatures according
/// to DE Handbook 2.8.
/// </summary>
public static class AustralianRaceTypeSignatures
{
  public static readonly Guid Aboriginal = new("C1B33728-9628-4181-847C-43DBEFA7DD41");
  public static readonly Guid TorresStraitIslander = new("921948BF-651B-4C58-BDA6-DD4E28C82C51");
  /// <summary>
  /// The combined case has its own signature rather than being expressed through the two signatures
  /// above.
  /// </summary>
  public static readonly Guid AboriginalAndTorresStraitIslander = new("01F76525-78D8-4EDC-AC6C-335BB56111FD");
  public static readonly Guid NeitherAboriginalNorTorresStraitIslander = new("6CCC5173-F946-4F04-B658-4C3079ED0BC5");
  public static readonly Guid NotStated = new("F52432C1-E362-455F-9528-9FC76C23DCEC");
}
