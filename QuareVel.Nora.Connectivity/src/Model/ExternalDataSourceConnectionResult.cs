/*
 * Lists the outcomes that a connection attempt to an external data source can report.
 */
namespace QuareVel.Nora.Connectivity.Model
{
    public enum ExternalDataSourceConnectionResult
    {
        Successful,
        AlreadyConnected,
        NotRegistered,
        TooManyRunningModules
    }
}
