/*
 * Contract converting ETF test information into a non-null Noah impedance Eustachian tube function
 * test for a perforated ear drum.
 */
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml
{
    public interface INoahEtfPerforatedRecordConverterService
    {
        [NotNull]
        EustachianTubeFunctionPerforatedEarDrumTest ConvertTest([NotNull] EtfTestInformation etfPerfoatedTestInformation);
    }
}
