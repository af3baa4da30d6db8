/*
 * Localized strings keyed by integer in a settable Dictionary.
 */
using System.Collections.Generic;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideLocalizationInformation
    {
        Dictionary<int, string> Localizations { get; set; }
    }
}
