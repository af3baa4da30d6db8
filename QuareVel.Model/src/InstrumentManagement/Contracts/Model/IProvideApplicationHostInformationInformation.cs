/*
 * Exposes settable host information of any reference type T.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideApplicationHostInformationInformation<T> where T : class
    {
        T ApplicationHostInformation { get; set; }
    }
}
