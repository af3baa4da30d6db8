/*
 * Exposes license data as a single settable string.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideLicenseInformation
    {
        string License { get; set; }
    }
}
