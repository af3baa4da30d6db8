/*
 * Turns test information into either a display string of transducer names and serial numbers or a
 * set of generic transducer categories. Get(ITestInformation) handles only
 * IJalrovexTestInformation, and on both the string and category paths a transducer list takes
 * priority over single-probe data. Both string paths end in GetTransducerInformation(int[],
 * long[]), which pairs types with serials and looks names up through the injected static-resource
 * service. The category path maps each raw code through a switch on ProbeType, deduplicating
 * transducer lists in a HashSet and wrapping a single probe in a one-element array. The resource
 * service given at construction is the only state.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.Extensions.TransducerInformation;
using QuareVel.JALROVEX.Model.TransducerInformation;
using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TransducerManagement;

namespace QuareVel.JALROVEX.Services.TransducerManagement;

/// <summary>
/// Implements both the ASAG-specific and the general transducer information contracts, so one class
/// can be registered under either.
/// </summary>
internal class AsagTransducerInformationProviderService : IProvideAsagTransducerInformationService, IProvideTransducerInformationService
{
    private readonly IProvideStaticResourcesService _resourceService;

    public AsagTransducerInformationProviderService(IProvideStaticResourcesService resourceService)
    {
        // A missing resource service fails at construction rather than at the first name lookup.
        _resourceService = resourceService ?? throw new ArgumentNullException(nameof(resourceService));
    }
    public string Get(ITestInformation testInformation)
    {
        // Any other kind of test information gives null, not an empty string.
        if (testInformation is IJalrovexTestInformation asagTestInformation)
        {
            return Get(asagTestInformation);
        }
        
        return null;
    }

    public string Get(IJalrovexTestInformation testInformation)
    {
        string value = null;

        // When a test has transducer information, its probe data is never read; when it has
        // neither, the result stays null.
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
    /// Uses the same priority as Get, but returns an empty array instead of null when neither kind
    /// of information is present.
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
        var types =
            new HashSet<AsagGenericTransducerType>();

        // A null source or a null type list both end as an empty array, so the method returns an
        // empty set.
        var typeList = transducerInformation?.TransducerTypeList?.ToArray() ?? Array.Empty<int>();

        // Codes that map to the same category collapse in the set: two different headphone codes
        // give a single Headphone entry, and the set's enumeration order is not something callers
        // can rely on.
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

        // Casting an int to an enum never fails, so an undefined code reaches the default branch
        // and gives NotValid.
        var type = (ProbeType)probeType.Value;

        switch (type)
        {
            case ProbeType.PROBETYPE_TEFON_72_M74060:
            case ProbeType.PROBETYPE_TEFON_72_M74060_SN_HIGHER_1000:
            case ProbeType.PROBETYPE_TEFON_72_M74060_FR:
            case ProbeType.PROBETYPE_TEFON_72_M74060_PT:
            case ProbeType.PROBETYPE_TEFON_72_M74060_ES:
            case ProbeType.PROBETYPE_TEFON_72_M74060_IT:
            case ProbeType.PROBETYPE_TEFON_72_M74060_NO:
            case ProbeType.PROBETYPE_TEFON_72_M74060_SE:
            case ProbeType.PROBETYPE_TEFON_72_M74060_DA:
            case ProbeType.PROBETYPE_TEFON_72_M74060_NL:
            case ProbeType.PROBETYPE_TEFON_72_M74060_TR:
            case ProbeType.PROBETYPE_TEFON_72_M74060_PL:
            case ProbeType.PROBETYPE_TEFON_72_M74060_HN_US:
            case ProbeType.PROBETYPE_AMPLIVOX_412_HEARSCAN_MD72:
            case ProbeType.PROBETYPE_AMPLIVOX_412_HEARSCAN_MD72_SN_HIGHER_1000:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_HEARSCAN_412:
            case ProbeType.PROBETYPE_HEARSCAN412 :
            case ProbeType.PROBETYPE2_MIZ_HEARSCAN_TRANSDUCER:
                {
                    return AsagGenericTransducerType.EquipmentWithHearScanSpeakers;
                }
            case ProbeType.PROBETYPE_TEFON_72_M74160:
            case ProbeType.PROBETYPE_TEFON_72_M74160_FR:
            case ProbeType.PROBETYPE_TEFON_72_M74160B_XLF:
            case ProbeType.PROBETYPE_TEFON_72_M74160B:
                {
                    return AsagGenericTransducerType.TableTopEquipmentWithDiagnosticEarSpeakers;
                }
            case ProbeType.PROBETYPE_DEFAULT:
            case ProbeType.PROBETYPE_BC71:
            case ProbeType.PROBETYPE_TEFON_72:
            case ProbeType.PROBETYPE_TEFON_72_M74060_US:
            case ProbeType.PROBETYPE_TEFON_72_M74060_FR_IR_CH:
            case ProbeType.PROBETYPE_TEFON_72_M74060_HN:
            case ProbeType.PROBETYPE_TEFON_72_SN_LOWER_1392:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_407:
                {
                    // (HEAD)PHONE
                    return AsagGenericTransducerType.Headphone;
                }
            case ProbeType.PROBETYPE_MIZHEARBC_411:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_IT:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_FR:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_GR:
            case ProbeType.PROBETYPE_AMPLIVOX_MIZ_BC411_JA:
            case ProbeType.PROBETYPE_AMPLIVOX_411_2014:
            case ProbeType.PROBETYPE_MULTIVOX_411:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_CZ_BC411:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_SN_BC411:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_BC_411_LESS_EQUAL_1391:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_TR:
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_MIZ_BC411_MX:
            case ProbeType.PROBETYPE_AMPLIVOX_MIZ_BC411_NL:
                {
                    return AsagGenericTransducerType.EquipmentWithMizSpeakers;
                }
            case ProbeType.PROBETYPE_AMPLIVOXVIRTUOSO_AICOM_411:
            case ProbeType.PROBETYPE_AMPLIVOX_PIEZO_AICOM_411:
                {
                    return AsagGenericTransducerType.AircondScanner;
                }
            case ProbeType.PROBETYPE_TEFON_A575:
            case ProbeType.PROBETYPE2_AICOM_PT575:
                {
                    return AsagGenericTransducerType.HeadphoneA575ExternalIdentifierNr25;
                }
            // others -> unknown transducer
            case ProbeType.PROBETYPE_TEFON_72_M74060_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_DA_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_ES_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_FR_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_IT_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_NL_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_NO_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_PL_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_PT_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_SE_SN_EDU:
            case ProbeType.PROBETYPE_TEFON_72_M74060_TR_SN_EDU:
            // The SN_EDU cases listed above end in the same NotValid result as the default branch.
            default:
                {
                    return AsagGenericTransducerType.NotValid;
                }
        }

    }

    /// <summary>
    /// Pairs type i with serial i as "name serial" and joins the pairs with " / ": types [a, b]
    /// with serials [100, 200] give "nameA 100 / nameB 200". Arrays of different lengths give an
    /// empty string, as do two empty arrays, because the loop never runs and the null is replaced
    /// on return. A null array throws when its Length is read.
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
            var value = $"{probe} {transducerSerials[transducerId]}";
            // Every value contains at least a space and a serial, so the text is never empty after
            // the first pass and this branch covers every index after zero.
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

    /// <summary>
    /// Returns null when the source or both of its lists are null. If only one list is null it
    /// becomes an empty array, so types [5] with no serials compare lengths 1 and 0 and give an
    /// empty string.
    /// </summary>
    private string GetTransducerInformation(ITransducerInformation transducerInformation)
    {
        string transducerInformationText = null;
        if (transducerInformation?.TransducerSerialNumberList != null || transducerInformation?.TransducerTypeList != null)
        {
            var typeList = transducerInformation.TransducerTypeList?.ToArray() ?? Array.Empty<int>();
            var serialList = transducerInformation.TransducerSerialNumberList?.ToArray() ?? Array.Empty<long>();
            transducerInformationText = GetTransducerInformation(typeList, serialList);
        }

        return transducerInformationText;
    }

    /// <summary>
    /// Works like the transducer overload for a single probe: neither value gives null, and a type
    /// with no serial (or a serial with no type) gives lengths 1 and 0 and so an empty string. The
    /// argument is not null-checked here and comes from the cast in Get.
    /// </summary>
    private string Get(IProbeInformation probeInformation)
    {
        string probeInformationText = null;

        if (probeInformation.ProbeSerialNumber.HasValue
            || probeInformation.ProbeType.HasValue)
        {
            var typeList = probeInformation.ProbeType == null ? Array.Empty<int>() : new[] { probeInformation.ProbeType.Value };
            var serialList = probeInformation.ProbeSerialNumber == null ? Array.Empty<long>() : new[] { probeInformation.ProbeSerialNumber.Value };
            probeInformationText = GetTransducerInformation(typeList, serialList);
        }

        return probeInformationText;
    }

    private string GetProbeTypeName(int? probeType)
    {
        // The nullable code is passed to the lookup as it is, with the lookup keyed by the
        // ProbeType enum type.
        if (_resourceService.TryGet<ProbeType>(probeType, out string transducerValue))
        {
            return transducerValue;
        }

        // A failed lookup leaves the serial standing alone after a leading space, for example "
        // 1234", in the joined text.
        return string.Empty;
    }

}
