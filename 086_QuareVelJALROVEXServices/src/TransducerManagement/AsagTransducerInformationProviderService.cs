using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.Extensions.TransducerInformation;
using QuareVel.JALROVEX.Model.TransducerInformation;
using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TransducerManagement;

namespace QuareVel.JALROVEX.Services.TransducerManagement;

/// <summary>
/// Serves both the ASAG-specific and the general transducer information contracts from one
/// implementation.
/// </summary>
internal class AsagTransducerInformationProviderService : IProvideAsagTransducerInformationService, IProvideTransducerInformationService
{
    private readonly IProvideStaticResourcesService _resourceService;

    public AsagTransducerInformationProviderService(IProvideStaticResourcesService resourceService)
    {
        _resourceService = resourceService ?? throw new ArgumentNullException(nameof(resourceService));
    }
    /// <summary>
    /// Tests that are not ASAG tests have no transducer text and yield null rather than an empty
    /// string.
    /// </summary>
    public string Get(ITestInformation testInformation)
    {
        if (testInformation is IJalrovexTestInformation asagTestInformation)
        {
            return Get(asagTestInformation);
        }
        
        return null;
    }

    /// <summary>
    /// Transducer lists take precedence over probe data; with neither, the result is null.
    /// </summary>
    public string Get(IJalrovexTestInformation testInformation)
    {
        string value = null;

        if (testInformation.HasTransducerInformation())
        {
            value = GetTransducerInformation((ITransducerInformation)testInformation);
        }
        else if (testInformation.HasProbeInformation())
        {
            value = Get((IProbeInformation)testInformation);
        }

        return value;
    }

    /// <summary>
    /// Returns distinct categories for transducer lists, a single entry for a probe, and an empty
    /// sequence when the test carries neither.
    /// </summary>
    public IEnumerable<AsagGenericTransducerType> GetTransducerInformation(IJalrovexTestInformation testInformation)
    {
        if (testInformation.HasTransducerInformation())
        {
            return GetGenericTransducerType(testInformation);
        }

        if (testInformation.HasProbeInformation())
        {
            return GetGenericProbeType(testInformation);
        }

        return Array.Empty<AsagGenericTransducerType>();
    }

    private IEnumerable<AsagGenericTransducerType> GetGenericProbeType(IProbeInformation probeInformation)
    {
        if (probeInformation == null)
        {
            return Array.Empty<AsagGenericTransducerType>();
        }

        // A probe with no type still yields one entry, NotValid, instead of an empty sequence.
        var type = GetGenericTransducerType(probeInformation.ProbeType);

        return new[]
        {
            type
        };
    }

    private IEnumerable<AsagGenericTransducerType> GetGenericTransducerType(ITransducerInformation transducerInformation)
    {
        // A set, so several transducers of the same category are reported once.
        var types =
            new HashSet<AsagGenericTransducerType>();

        var typeList = transducerInformation?.TransducerTypeList?.ToArray() ?? Array.Empty<int>();

        foreach (var transducerType in typeList)
        {
            var type = GetGenericTransducerType(transducerType);

            types.Add(type);
        }

        return types;
    }

    /// <summary>
    /// Maps a raw probe code to a generic category; a missing code and any code not listed below
    /// give NotValid.
    /// </summary>
    public AsagGenericTransducerType GetGenericTransducerType(int? probeType)
    {
        if (!probeType.HasValue)
        {
            return AsagGenericTransducerType.NotValid;
        }

        // The cast never fails, so codes outside the enum fall through to the default branch.
        var type = (ProbeType)probeType.Value;

        switch (type)
        {
            default:
                {
                    return AsagGenericTransducerType.NotValid;
                }
        }

    }

    /// <summary>
    /// Builds "type serial / type serial" by pairing types and serials by index; mismatched lengths
    /// give an empty string, and empty arrays give an empty string too.
    /// </summary>
    public string GetTransducerInformation(int[] transducerTypes, long[] transducerSerials)
    {
        if (transducerTypes.Length != transducerSerials.Length)
        {
            return string.Empty;
        }

        string transducerInformation = null;
        for (int transducerId = 0; transducerId < transducerTypes.Length; transducerId++)
        {
            var probe = GetProbeTypeName(transducerTypes[transducerId]);
            // A type with no resource name still contributes its serial, for example " 1234".
            var value = $"{probe} {transducerSerials[transducerId]}";
            // The separator is added only after some text has been written, so the first pair
            // never starts with " / ".
            if (transducerId > 0 && !string.IsNullOrEmpty(transducerInformation))
            {
                transducerInformation += $" / {value}";
            }
            else
            {
                transducerInformation = value;
            }
        }
    
        return transducerInformation ?? string.Empty;
    }

    private string GetTransducerInformation(ITransducerInformation transducerInformation)
    {
        string transducerInformationText = null;
        // Either list alone is enough to build text; a missing list becomes empty, and since the
        // lengths then differ the result is an empty string unless the other list is empty as
        // well.
        if (transducerInformation?.TransducerSerialNumberList != null || transducerInformation?.TransducerTypeList != null)
        {
            var typeList = transducerInformation.TransducerTypeList?.ToArray() ?? Array.Empty<int>();
            var serialList = transducerInformation.TransducerSerialNumberList?.ToArray() ?? Array.Empty<long>();
            transducerInformationText = GetTransducerInformation(typeList, serialList);
        }

        return transducerInformationText;
    }

    private string Get(IProbeInformation probeInformation)
    {
        string probeInformationText = null;

        if (probeInformation.ProbeSerialNumber.HasValue
            || probeInformation.ProbeType.HasValue)
        {
            // A type without a serial, or the reverse, gives arrays of length one and zero, so the
            // text is empty rather than partial.
            var typeList = probeInformation.ProbeType == null ? Array.Empty<int>() : new[] { probeInformation.ProbeType.Value };
            var serialList = probeInformation.ProbeSerialNumber == null ? Array.Empty<long>() : new[] { probeInformation.ProbeSerialNumber.Value };
            probeInformationText = GetTransducerInformation(typeList, serialList);
        }

        return probeInformationText;
    }

    /// <summary>
    /// Unknown codes resolve to an empty name, not null.
    /// </summary>
    private string GetProbeTypeName(int? probeType)
    {
        if (_resourceService.TryGet<ProbeType>(probeType, out string transducerValue))
        {
            return transducerValue;
        }

        return string.Empty;
    }

}
