/*
 * Per-ear outcome as the device encodes it; these numbers are the values exchanged in the Int32
 * result columns.
 */
namespace QuareVel.Algo3I.Contracts.Model;

public enum Algo3ITestDetailResult
{
    Pass = 13175,

    Referred = 30583,

    Unclear = 4350
}
