/*
 * Per-patient screening states with explicit codes 0 to 3; default is None.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Model;

public enum PatientScreeningState
{
  None = 0,
  WaitingForScreening = 1,
  MissedScreening = 2,
  ScreeningAvailable = 3
}
