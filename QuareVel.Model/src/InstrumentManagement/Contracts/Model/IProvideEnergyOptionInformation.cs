/*
 * A device's display and power timeouts in minutes, plus a mains frequency setting. All three are
 * nullable.
 */
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideEnergyOptionInformation
    {
        int? DisplayTimeoutMin { get; set; }
        int? PowerTimeoutMin { get; set; }
        InstrumentMainsFrequencyConfiguration? MainsFrequencyConfiguration { get; set; }
    }
}
