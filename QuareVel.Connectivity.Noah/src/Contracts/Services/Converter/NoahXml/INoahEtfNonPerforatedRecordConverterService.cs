/*
 * Contract converting tymp test information into a non-null Noah impedance Eustachian tube
 * function test for an intact ear drum.
 */
using QuareVel.AudiologyTestManagement.Model.Tymp;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml
{
    public interface INoahEtfNonPerforatedRecordConverterService
    {
        [NotNull]
        EustachianTubeFunctionIntactEarDrumTest ConvertTest([NotNull] TympTestInformation etfNonPerforatedTestInformation);
    }
}
