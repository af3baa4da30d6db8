/*
 * Turns a clinic number, an unsigned 64-bit value, into its export string.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Formatter
{
    public interface IFormatBavariaSolronorClinicNumber
    {
        string Format(ulong clinicNumber);
    }
}
