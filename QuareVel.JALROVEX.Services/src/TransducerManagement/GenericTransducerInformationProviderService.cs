/*
 * Collects the generic transducer categories for a test by handing each raw code to the detail
 * information service. The categories from the transducer list come first, followed by the single
 * probe's category. The result keeps first-seen order and holds no duplicates.
 */
using QuareVel.JALROVEX.Model.TransducerInformation;
using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
using QuareVel.AudiologyTestManagement.Contracts.Model;

namespace QuareVel.JALROVEX.Services.TransducerManagement;

internal class GenericTransducerInformationProviderService : IProvideGenericTransducerInformationService
{
    private readonly IProvideTransducerDetailInformationService _detailTransducerInformationService;

    public GenericTransducerInformationProviderService(IProvideTransducerDetailInformationService detailTransducerInformationService)
    {
        _detailTransducerInformationService = detailTransducerInformationService ?? throw new ArgumentNullException(nameof(detailTransducerInformationService));
    }

    /// <inheritdoc/>
    public IEnumerable<AsagGenericTransducerType> GetTypes(ITestInformation testInformation)
    {
        // A list checked with Contains keeps insertion order while dropping repeats, unlike the
        // HashSet used by the ASAG provider.
        var result=new List<AsagGenericTransducerType>();
        if (testInformation is ITransducerInformation transducerInformation)
        {
            if (transducerInformation.TransducerTypeList?.Any() == true)
            {
                foreach (var transducerType in transducerInformation.TransducerTypeList)
                {
                    // Zero and negative codes are skipped. List codes are mapped without a serial,
                    // whereas the probe below passes its own serial number.
                    if (transducerType > 0)
                    {
                        var probeType=_detailTransducerInformationService.GetGenericTransducerType((ProbeType)transducerType, null);
                        if (!result.Contains(probeType))
                        {
                            result.Add(probeType);
                        }
                    }
                }
            }
        }
        // This is a separate check, not an else branch, so a test implementing both interfaces
        // contributes categories from both.
        if (testInformation is IProbeInformation probeInformation)
        {
            // A probe without a type adds nothing, so a test with neither kind of information
            // gives an empty list.
            if (probeInformation.ProbeType!=null)
            {
                var probeType=_detailTransducerInformationService.GetGenericTransducerType((ProbeType)probeInformation.ProbeType, probeInformation.ProbeSerialNumber);
                if (!result.Contains(probeType))
                {
                    result.Add(probeType);
                }
            }
        }

        return result;

    }

    /// <inheritdoc/>
    public AsagGenericTransducerType Get(ProbeType probeType)
    {
        // A lone code is always mapped without a serial number.
        return _detailTransducerInformationService.GetGenericTransducerType(probeType, null);
    }

}
