/*
 * Maps probe types reported in test records to short transducer labels, generic transducer
 * categories and localized category names, and places serial numbers into serial blocks. A row
 * list ties each probe type to a label, a serial block and a generic category. A label table turns
 * labels into text, and a category table turns categories into resource keys. Every probe-type
 * lookup takes the first row whose probe type matches, so the order of rows decides the result. A
 * test record is read only when it is an IJalrovexTestInformation, and its transducer lists take
 * priority over its single probe fields. Localized names come from a string resource manager that
 * is created on first use.
 */
using System.Globalization;
using System.Resources;
using System.Text;

using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.Extensions.TransducerInformation;
using QuareVel.JALROVEX.Model.TransducerInformation;
using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
using QuareVel.JALROVEX.Services.Resources;
using QuareVel.AudiologyTestManagement.Contracts.Model;

namespace QuareVel.JALROVEX.Services.TransducerManagement
{
    /// <summary>
    ///     Provides transducer type information.
    /// </summary>
    internal class TransducerDetailInformationProviderService : IProvideTransducerDetailInformationService
    {
        // ReSharper disable InconsistentNaming
        private readonly Lazy<ResourceManager> _lazyResourceManager;

        /// <summary>
        ///     Value: ProbeGenType
        /// </summary>
        private readonly Dictionary<TransducerLabel, string> _transducerLabels = new()
        {
            {
                TransducerLabel.None, string.Empty
            },
            {
                TransducerLabel.EpTe, "EP-TE"
            },
            {
                TransducerLabel.EpDp, "EP-DP"
            },
            {
                TransducerLabel.EpVip, "EP-VIP"
            },
            {
                TransducerLabel.EpTy, "EP-TY"
            },
            {
                TransducerLabel.Mic01, "MIC-01"
            },
            {
                TransducerLabel.EpLt, "EP-LT"
            },
            {
                TransducerLabel.Bc01, "BC-01"
            },
            {
                TransducerLabel.Bc02, "BC-02"
            },
            {
                TransducerLabel.Bc03, "BC-03"
            },
            {
                TransducerLabel.Bc04, "BC-04"
            },
            {
                TransducerLabel.BcRe1, "BC-RE1"
            },
            {
                TransducerLabel.BcRe2, "BC-RE2"
            },
            {
                TransducerLabel.Ip04, "IP-04"
            },
            {
                TransducerLabel.Ip04M, "IP-04M"
            },
            {
                TransducerLabel.Ip05, "IP-05"
            },
            {
                TransducerLabel.Ip05M, "IP-05M"
            },
            {
                TransducerLabel.Ecc, "ECC"
            },
            {
                TransducerLabel.Ecc2, "ECC-2"
            },
            {
                TransducerLabel.Pecc01, "PECC-01"
            },
            {
                TransducerLabel.Hp01, "HP"
            },
            {
                TransducerLabel.Hp05, "HP"
            },
            {
                TransducerLabel.Hp06, "HP"
            },
            {
                TransducerLabel.Hp12, "HP"
            },
            {
                TransducerLabel.Hp14, "HP"
            },
            {
                TransducerLabel.Hp15, "HP"
            },
            {
                TransducerLabel.Hp16, "HP"
            },
            {
                TransducerLabel.Hp17, "HP"
            },
            {
                TransducerLabel.Hp18, "HP"
            },
            {
                TransducerLabel.Hp19, "HP"
            },
            {
                TransducerLabel.Ffc, "FFC"
            },
            {
                TransducerLabel.Tic, "TIC"
            },
            {
                TransducerLabel.Lb01, "LB-01"
            },
            {
                TransducerLabel.Lb02, "LB-02"
            },
            {
                TransducerLabel.Lb03, "LB-03"
            },
            {
                TransducerLabel.Lb04, "LB-04"
            },
            {
                TransducerLabel.Lb05, "LB-05"
            },
            {
                TransducerLabel.LbA7i, "LB-A7i"
            },
            {
                TransducerLabel.LbQs1, "LB-QS1"
            },
            {
                TransducerLabel.Pb01, "PB-01"
            },
            {
                TransducerLabel.Pb02, "PB-02"
            },
            {
                TransducerLabel.Lp01, "LP-01"
            },
            {
                TransducerLabel.Lp02, "LP-02"
            },
            {
                TransducerLabel.Ec03, "EC-03"
            },
            {
                TransducerLabel.Ec04, "EC-04"
            },
            {
                TransducerLabel.Ec05, "EC-04"
            },
            {
                TransducerLabel.AbrS, "ABR-S"
            },
            {
                TransducerLabel.AbrL, "ABR-L"
            }
        };

        /// <summary>
        /// Maps each generic category to the resource key whose localized string is its display
        /// name. GetGenericTransducerTypeName looks a category up here. A category with no entry
        /// falls back to its enum name without touching the resource manager.
        /// </summary>
        private readonly Dictionary<AsagGenericTransducerType, string> _genericTransducerTypeNames = new()
        {
            {
                AsagGenericTransducerType.EarProbe,
                "AsagGenericTransducerType_EarProbe"
            },
            {
                AsagGenericTransducerType.BoneConductor,
                "AsagGenericTransducerType_BoneConductor"
            },
            {
                AsagGenericTransducerType.InsertEarPhone,
                "AsagGenericTransducerType_InsertEarPhone"
            },
            {
                AsagGenericTransducerType.Headphone,
                "AsagGenericTransducerType_Headphone"
            },
            {
                AsagGenericTransducerType.Speaker,
                "AsagGenericTransducerType_Speaker"
            },
            {
                AsagGenericTransducerType.Other,
                "AsagGenericTransducerType_Other"
            },
            {
                AsagGenericTransducerType.NotValid,
                "AsagGenericTransducerType_NotValid"
            }
        };

        /// <summary>
        /// Ranges are not disjoint. Sn1xxxxxx, Sn5xxxxxx, Sn7xxxxxx, Sn8xxxxxx and
        /// Sn9xxxxxx each enclose narrower blocks. Because GetSerialBlock returns
        /// None for any serial matched twice, adding a range that overlaps an existing one changes
        /// the result for every serial in the shared span. For example, 9350000 lies in both
        /// Sn9xxxxxx and Sn93xxxxx, so it yields None.
        /// </summary>
        private readonly Dictionary<TransducerSerialBlock, (long start, long end)> _transducerSerialBlockRanges = new()
        {
            {
                TransducerSerialBlock.Sn1xxx,
                (1000, 1999)
            },
            {
                TransducerSerialBlock.Sn2xxx,
                (2000, 2999)
            },
            {
                TransducerSerialBlock.Sn3xxx,
                (3000, 3999)
            },
            {
                TransducerSerialBlock.Sn4xxx,
                (4000, 4999)
            },
            {
                TransducerSerialBlock.Sn5xxx,
                (5000, 5999)
            },
            {
                TransducerSerialBlock.Sn7xxx,
                (7000, 7999)
            },
            {
                TransducerSerialBlock.Sn8xxx,
                (8000, 8999)
            },
            {
                TransducerSerialBlock.Sn3xxxx,
                (30000, 39999)
            },
            {
                TransducerSerialBlock.Sn1xxxxxx,
                (1000000, 1999999)
            },
            {
                TransducerSerialBlock.Sn17xxxxx,
                (1700000, 1799999)
            },
            {
                TransducerSerialBlock.Sn2xxxxxx,
                (2000000, 2999999)
            },
            {
                TransducerSerialBlock.Sn27xxxxx,
                (2700000, 2799999)
            },
            {
                TransducerSerialBlock.Sn33xxxxx,
                (3300000, 3399999)
            },
            {
                TransducerSerialBlock.Sn36xxxxx,
                (3600000, 3699999)
            },
            {
                TransducerSerialBlock.Sn37xxxxx,
                (3700000, 3799999)
            },
            {
                TransducerSerialBlock.Sn38xxxxx,
                (3800000, 3899999)
            },
            {
                TransducerSerialBlock.Sn43xxxxx,
                (4300000, 4399999)
            },
            {
                TransducerSerialBlock.Sn47xxxxx,
                (4700000, 4799999)
            },
            {
                TransducerSerialBlock.Sn5xxxxxx,
                (5000000, 5999999)
            },
            {
                TransducerSerialBlock.Sn53xxxxx,
                (5300000, 5399999)
            },
            {
                TransducerSerialBlock.Sn57xxxxx,
                (5700000, 5799999)
            },
            {
                TransducerSerialBlock.Sn60xxxxx,
                (6000000, 6099999)
            },
            {
                TransducerSerialBlock.Sn625xxxx,
                (6250000, 6259999)
            },
            {
                TransducerSerialBlock.Sn63xxxxx,
                (6300000, 6399999)
            },
            {
                TransducerSerialBlock.Sn65xxxxx,
                (6500000, 6599999)
            },
            {
                TransducerSerialBlock.Sn7xxxxxx,
                (7000000, 7999999)
            },
            {
                TransducerSerialBlock.Sn70xxxxx,
                (7000000, 7249999)
            },
            {
                TransducerSerialBlock.Sn725xxxx,
                (7250000, 7259999)
            },
            {
                TransducerSerialBlock.Sn75xxxxx,
                (7500000, 7599999)
            },
            {
                TransducerSerialBlock.Sn8xxxxxx,
                (8000000, 8999999)
            },
            {
                TransducerSerialBlock.Sn80xxxxx,
                (8000000, 8099999)
            },
            {
                TransducerSerialBlock.Sn9xxxxxx,
                (9000000, 9999999)
            },
            {
                TransducerSerialBlock.Sn93xxxxx,
                (9300000, 9399999)
            },
            {
                TransducerSerialBlock.Sn95xxxxx,
                (9500000, 9599999)
            }
        };

        /// <summary>
        /// Pairs each probe type with a label, and also records a serial block and a generic
        /// category. Some probe types occur in several rows. Every lookup in this class matches on
        /// probe type alone with FirstOrDefault, so the earliest row for a type decides its label
        /// and category. For example, Photo_Breath_01 resolves to Pb01 rather than Pb02. A probe
        /// type with no row yields the default tuple, whose members are the zero value of each
        /// enum.
        /// </summary>
        private readonly List<(ProbeType probeType, TransducerLabel transducerLabel, TransducerSerialBlock transducerSerialBlock, AsagGenericTransducerType asagGenericTransducerType)>
            _transducerTypes = new List<(ProbeType probeType, TransducerLabel transducerLabel, TransducerSerialBlock transducerSerialBlock, AsagGenericTransducerType asagGenericTransducerType)>
            {
                (ProbeType.EP10_01_ClearTube_1m, TransducerLabel.EpTe, TransducerSerialBlock.Sn2xxxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_01_ClearTube_2m, TransducerLabel.EpTe, TransducerSerialBlock.Sn80xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_01_ClearTube_3m, TransducerLabel.EpTe, TransducerSerialBlock.None, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_TE_1m, TransducerLabel.EpDp, TransducerSerialBlock.Sn1xxxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_TE_2m, TransducerLabel.EpDp, TransducerSerialBlock.Sn43xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_TE_2m, TransducerLabel.EpDp, TransducerSerialBlock.Sn53xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_TE_3m, TransducerLabel.EpDp, TransducerSerialBlock.None, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_TE_T1m, TransducerLabel.EpDp, TransducerSerialBlock.Sn7xxxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_DP_1m, TransducerLabel.EpVip, TransducerSerialBlock.Sn33xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_DP_1m, TransducerLabel.EpVip, TransducerSerialBlock.Sn63xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_DP_2m, TransducerLabel.EpVip, TransducerSerialBlock.None, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_TY, TransducerLabel.EpTy, TransducerSerialBlock.Sn93xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_TN, TransducerLabel.EpTy, TransducerSerialBlock.None, AsagGenericTransducerType.EarProbe),
                (ProbeType.MIC, TransducerLabel.Mic01, TransducerSerialBlock.Sn8xxxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP10_LP, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.EarProbe),
                (ProbeType.CM_01, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.EarProbe),
                (ProbeType.CM_02, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.EarProbe),
                (ProbeType.CustomProbe_LT_41, TransducerLabel.EpLt, TransducerSerialBlock.Sn47xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.CustomProbe_LT_41, TransducerLabel.EpLt, TransducerSerialBlock.Sn57xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.CustomProbe_LT_NEW_LT, TransducerLabel.EpLt, TransducerSerialBlock.Sn17xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.EP20, TransducerLabel.EpLt, TransducerSerialBlock.Sn27xxxxx, AsagGenericTransducerType.EarProbe),
                (ProbeType.BC_01, TransducerLabel.Bc01, TransducerSerialBlock.Sn625xxxx, AsagGenericTransducerType.BoneConductor),
                (ProbeType.BC_01, TransducerLabel.Bc01, TransducerSerialBlock.Sn65xxxxx, AsagGenericTransducerType.BoneConductor),
                (ProbeType.BC_01, TransducerLabel.Bc01, TransducerSerialBlock.None, AsagGenericTransducerType.BoneConductor),
                (ProbeType.BC_03, TransducerLabel.Bc03, TransducerSerialBlock.Sn725xxxx, AsagGenericTransducerType.BoneConductor),
                (ProbeType.BC_03, TransducerLabel.Bc03, TransducerSerialBlock.Sn75xxxxx, AsagGenericTransducerType.BoneConductor),
                (ProbeType.BC_03, TransducerLabel.Bc03, TransducerSerialBlock.None, AsagGenericTransducerType.BoneConductor),
                (ProbeType.BC_RE, TransducerLabel.BcRe1, TransducerSerialBlock.Sn60xxxxx, AsagGenericTransducerType.BoneConductor),
                (ProbeType.BC_MM_RE, TransducerLabel.BcRe2, TransducerSerialBlock.Sn70xxxxx, AsagGenericTransducerType.BoneConductor),
                (ProbeType.IP_01, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_03, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_051, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_04, TransducerLabel.Ip04, TransducerSerialBlock.Sn9xxxxxx, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_042, TransducerLabel.Ip04M, TransducerSerialBlock.Sn9xxxxxx, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_02, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_041, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_05, TransducerLabel.Ip05, TransducerSerialBlock.Sn9xxxxxx, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_05, TransducerLabel.Ip05, TransducerSerialBlock.Sn95xxxxx, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_052, TransducerLabel.Ip05M, TransducerSerialBlock.Sn9xxxxxx, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.IP_052, TransducerLabel.Ip05M, TransducerSerialBlock.Sn95xxxxx, AsagGenericTransducerType.InsertEarPhone),
                (ProbeType.ECC, TransducerLabel.Ecc, TransducerSerialBlock.Sn3xxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.ECC_2, TransducerLabel.Ecc2, TransducerSerialBlock.Sn3xxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.ECC_01, TransducerLabel.Pecc01, TransducerSerialBlock.Sn3xxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_Custom, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_Generic, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_MX41_AR, TransducerLabel.Hp01, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_MX50_TDH_49P_EarTone3A, TransducerLabel.Hp12, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_MX50_TDH_49_EarTone3A, TransducerLabel.Hp06, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_DD45_EarTone3A, TransducerLabel.Hp17, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_MX51_DT48_EarTone3A, TransducerLabel.Hp16, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_IDA320, TransducerLabel.Hp19, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_MX50_DT48_EarTone3A, TransducerLabel.Hp14, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_MX50_DT48_EarTone3A, TransducerLabel.Hp15, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_IMG_K81, TransducerLabel.Hp18, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_Custom_02, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_MX50_TDH_39_EarTone3A, TransducerLabel.Hp05, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_MX51_TDH_39P_EarTone3A, TransducerLabel.Hp05, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Headphone),
                (ProbeType.HP_Custom_01, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.Headphone),
                (ProbeType.FF_200, TransducerLabel.Ffc, TransducerSerialBlock.Sn5xxxxxx, AsagGenericTransducerType.Speaker),
                (ProbeType.FF_150, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.Speaker),
                (ProbeType.NR, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.Other),
                (ProbeType.TIC, TransducerLabel.Tic, TransducerSerialBlock.Sn7xxxxxx, AsagGenericTransducerType.Other),
                (ProbeType.LB_01, TransducerLabel.Lb01, TransducerSerialBlock.Sn1xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_01A, TransducerLabel.Lb01, TransducerSerialBlock.Sn1xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_01B, TransducerLabel.Lb01, TransducerSerialBlock.Sn1xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_02, TransducerLabel.Lb02, TransducerSerialBlock.Sn2xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_02A, TransducerLabel.Lb02, TransducerSerialBlock.Sn2xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_02B, TransducerLabel.Lb02, TransducerSerialBlock.Sn2xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_03, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_04, TransducerLabel.Lb04, TransducerSerialBlock.Sn4xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_04A, TransducerLabel.Lb04, TransducerSerialBlock.Sn4xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_05, TransducerLabel.Lb05, TransducerSerialBlock.Sn5xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_05A, TransducerLabel.Lb05, TransducerSerialBlock.Sn5xxx, AsagGenericTransducerType.NotValid),
                (ProbeType.LB_A7i, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.Photo_Breath_01, TransducerLabel.Pb01, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.Photo_Breath_01, TransducerLabel.Pb02, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.SE, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.LP_01, TransducerLabel.Lp01, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.LP_01, TransducerLabel.Lp02, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.NT, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.LN, TransducerLabel.None, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.CustomProbe_EC_2941, TransducerLabel.Ec03, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.QuasiSinusControl_TriggerBox_QST_01, TransducerLabel.Ec04, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.QuasiSinusControl_TriggerBox_REQST_01, TransducerLabel.Ec05, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.ABR_A, TransducerLabel.AbrS, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid),
                (ProbeType.ABR_Analog_Device_ABR_L_01, TransducerLabel.AbrL, TransducerSerialBlock.None, AsagGenericTransducerType.NotValid)
            };

        // ReSharper restore InconsistentNaming

        public TransducerDetailInformationProviderService()
        {
            // The resource manager is fetched only when Value is first read, which happens the
            // first time a category name is resolved through a resource key. Lazy<T> in its
            // default mode makes that first fetch thread-safe.
            _lazyResourceManager = new Lazy<ResourceManager>(() => StringResources.ResourceManager!);
        }

        /// <inheritdoc />
        public IEnumerable<ProbeType> GetProbeTypes()
        {
            // Projects every row to its probe type and removes repeats, so a type listed in
            // several rows, such as IP_05, appears once. Each call builds a new list.
            return _transducerTypes.Select(t => t.probeType).Distinct().ToList();
        }

        /// <inheritdoc />
        public AsagGenericTransducerType GetGenericTransducerType(ProbeType probeType, long? probeSerial)
        {
            // The row is chosen by probe type alone, and the first match wins. An unlisted probe
            // type gives the default tuple.
            var transducerType = _transducerTypes.FirstOrDefault(t => t.probeType == probeType);

            // For example, BC_RE gives BoneConductor and FF_200 gives Speaker. An unlisted probe
            // type returns the zero value of AsagGenericTransducerType.
            return transducerType.asagGenericTransducerType;
        }

        /// <inheritdoc />
        public string? GetTransducerLabel(ProbeType probeType, long? probeSerial, CultureInfo? cultureInfo)
        {
            // The first matching row wins. For example, EP10_TE_2m appears twice, and the row with
            // Sn43xxxxx is the one used.
            var transducerType = _transducerTypes.FirstOrDefault(t => t.probeType == probeType);

            // The label comes from the first matching row. For instance, HP_IDA320 yields Hp19,
            // which the text table maps to the shared text "HP", as it does every other Hp label.
            var transducerLabel = transducerType.transducerLabel;
            // An absent key yields null from the default KeyValuePair. None maps to an empty
            // string rather than null.
            var transducerLabelForCulture = _transducerLabels.FirstOrDefault(l => l.Key == transducerLabel).Value;

            return transducerLabelForCulture;
        }

        /// <inheritdoc />
        public string? GetGenericTransducerTypeName(ProbeType probeType, long? probeSerial, CultureInfo? cultureInfo)
        {
            // Resolves the probe type to its generic category the same way
            // GetGenericTransducerType does, by taking the first matching row. It then passes the
            // category to the overload that turns it into a localized name.
            var transducerType = _transducerTypes.FirstOrDefault(t => t.probeType == probeType);

            var genericTransducerType = transducerType.asagGenericTransducerType;

            // For example, ECC resolves to Headphone, whose name is read from the resource key
            // AsagGenericTransducerType_Headphone in the requested culture.
            return GetGenericTransducerTypeName(genericTransducerType, cultureInfo);
        }

        /// <inheritdoc />
        public IEnumerable<string> GetGenericTransducerNames(ITestInformation? testInformation, CultureInfo? cultureInfo)
        {
            // Categories gathered from transducer lists are already free of duplicates because
            // that path collects them in a HashSet. Categories from probe fields hold at most one
            // entry. ToList materializes the result once, so the Any check and the loop do not
            // enumerate it twice.
            var genericTransducerTypes = GetGenericTransducerTypes(testInformation)?.ToList();
            // Comparing with != true treats a null list and an empty list the same way, because a
            // null result from Any() is not true.
            if (genericTransducerTypes?.Any() != true)
            {
                return Array.Empty<string>();
            }

            var names = new List<string>();

            foreach (var genericTransducerType in genericTransducerTypes!)
            {
                // Each category goes through the same lookup as the public overload. It yields a
                // resource string in cultureInfo, or the enum name when the key or the string is
                // missing.
                var name = GetGenericTransducerTypeName(genericTransducerType, cultureInfo);

                // A resource string that is empty or only whitespace is dropped, so the output can
                // hold fewer names than there are categories. The enum-name fallback is never
                // blank, so only resource text can be dropped here.
                if (!string.IsNullOrWhiteSpace(name))
                {
                    names.Add(name!);
                }
            }

            // Example: transducer types EP10_TE_1m, MIC and IP_04 map to EarProbe, EarProbe and
            // InsertEarPhone. The set keeps two categories, so with non-blank resources two names
            // are returned.
            return names;
        }

        /// <inheritdoc />
        public IEnumerable<string> GetTransducerLabelsWithSerial(ITestInformation? testInformation, CultureInfo? cultureInfo)
        {
            // Only IJalrovexTestInformation carries transducer or probe data, so any other
            // implementation, or null, gives an empty list.
            if (testInformation is not IJalrovexTestInformation asagTestInformation)
            {
                return Array.Empty<string>();
            }

            // Transducer lists take priority: when both kinds of data are present, the single
            // probe fields are not read. The same object is passed on because it also serves as
            // the ITransducerInformation or IProbeInformation that the helpers expect.
            if (asagTestInformation.HasTransducerInformation())
            {
                // Serials are requested, so each label is followed by a space and the serial found
                // at the same index in the serial list.
                return GetTransducerLabels(asagTestInformation, true) ?? Array.Empty<string>();
            }

            if (asagTestInformation.HasProbeInformation())
            {
                // Probe fields give at most one label, and the serial is appended only when the
                // probe serial has a value.
                return GetProbeLabels(asagTestInformation, true) ?? Array.Empty<string>();
            }

            // An IJalrovexTestInformation that carries neither kind of data also gives an empty
            // list.
            return Array.Empty<string>();
        }

        /// <inheritdoc />
        public TransducerSerialBlock GetSerialBlock(long transducerSerialNumber)
        {
            // Ranges are inclusive at both ends. Several ranges nest inside wider ones, so a
            // serial can match more than one block. For example, 7100000 falls in both Sn7xxxxxx
            // (7000000–7999999) and Sn70xxxxx (7000000–7249999).
            var serialBlocks = _transducerSerialBlockRanges.Where(tsb => tsb.Value.start <= transducerSerialNumber && tsb.Value.end >= transducerSerialNumber)
                .ToDictionary(i => i.Key, i => i.Value);
            // Only a serial that falls in exactly one range gets a block. For example, 6255000
            // matches only Sn625xxxx (6250000–6259999), so that block is returned.
            if (serialBlocks.Count == 1)
            {
                // For example, 35000 falls only in Sn3xxxx (30000–39999), so Sn3xxxx is returned.
                return serialBlocks.First().Key;
            }

            // No range covers the serial. For example, 6000 sits between Sn5xxx (5000–5999) and
            // Sn7xxx (7000–7999). Zero and negative serials also land here.
            if (serialBlocks.Count == 0)
            {
                // A serial that matches no range and one that matches several both give None, so
                // callers cannot tell the two cases apart from the result.
                return TransducerSerialBlock.None;
            }

            // serial block overlaps between two probes
            return TransducerSerialBlock.None;
        }

        /// <inheritdoc />
        public string? GetGenericTransducerTypeName(AsagGenericTransducerType genericTransducerType,
            CultureInfo? cultureInfo)
        {
            // Looks the category up in the resource key table. A missing entry yields the default
            // KeyValuePair, whose string Value is null.
            var resourceKey = _genericTransducerTypeNames.FirstOrDefault(l => l.Key == genericTransducerType).Value;

            if (resourceKey is null)
            {
                // Falls back to the enum member name, or to the number when the value has no named
                // member, so the result is never null on this path.
                return $"{genericTransducerType}";
            }

            // ResourceManager.GetString with a null culture uses the current UI culture. It
            // returns null when no string exists for the key, and then the enum name is used
            // instead. For example, Other reads the key AsagGenericTransducerType_Other.
            var name = _lazyResourceManager.Value.GetString(resourceKey, cultureInfo) ?? $"{genericTransducerType}";

            return name;
        }

        /// <summary>
        /// Builds one label string for each transducer type whose label has non-blank text,
        /// optionally followed by the serial at the same index. The type list drives the loop; the
        /// serial list is only indexed, never iterated.
        /// </summary>
        private IEnumerable<string?> GetTransducerLabels(ITransducerInformation? transducerInformation, bool addTransducerSerials)
        {
            // A null source gives an empty collection rather than null.
            if (transducerInformation is null)
            {
                return Array.Empty<string>();
            }

            // Collects only labels that pass the text check, so it can hold fewer entries than
            // there are types.
            var transducerLabels = new List<string?>();

            // Type values arrive as integers and are cast to ProbeType one by one below. A missing
            // list becomes empty, so the loop does nothing.
            var probeTypes = transducerInformation.TransducerTypeList?.ToArray() ?? Array.Empty<int>();
            // Serial numbers are read by position: the serial at index i is taken as belonging to
            // the type at index i.
            var probeSerialNumbers = transducerInformation.TransducerSerialNumberList?.ToArray() ?? Array.Empty<long>();

            // Example: types MIC, CM_01 and ECC with serials 8000001, 0 and 35000 give "MIC-01
            // 8000001" and "ECC 35000". CM_01 has label None and is skipped, and ECC still takes
            // the serial at index 2.
            for (var i = 0; i < probeTypes.Length; i++)
            {
                // The cast accepts any integer, including one with no named ProbeType member. Such
                // a value finds no row and falls through to the default tuple.
                var probeType = (ProbeType) probeTypes[i];
                var transducerType = _transducerTypes.FirstOrDefault(tt => tt.probeType == probeType);
                var transducerLabel = transducerType.transducerLabel;

                // Types whose label is None, or that have no entry in the label table,
                // contribute nothing. The output can therefore be shorter than the type list.
                if (!_transducerLabels.TryGetValue(transducerLabel, out var transducerLabelForCulture) || string.IsNullOrWhiteSpace(transducerLabelForCulture))
                {
                    continue;
                }

                var stringBuilder = new StringBuilder(transducerLabelForCulture ?? "");

                if (addTransducerSerials)
                {
                    // For example, type BC_03 with serial 7255000 gives "BC-03 7255000". Without
                    // serials the same entry is just "BC-03".
                    stringBuilder.Append($" {probeSerialNumbers[i]}");
                }

                transducerLabels.Add(stringBuilder.ToString());
            }

            return transducerLabels;
        }

        /// <summary>
        /// Builds at most one label from the single probe type and serial of a probe-fields record.
        /// Here the serial is optional, whereas the list-based path reads it by index.
        /// </summary>
        private IEnumerable<string?> GetProbeLabels(IProbeInformation? probeInformation, bool addTransducerSerials)
        {
            if (probeInformation is null)
            {
                return Array.Empty<string>();
            }

            // A record without a probe type gives no label, even when a serial is present.
            if (!probeInformation.ProbeType.HasValue)
            {
                return Array.Empty<string>();
            }

            // As in the list path, the integer is cast to ProbeType and the first matching row
            // supplies the label.
            var transducerType = (ProbeType) probeInformation.ProbeType.Value;

            var type = _transducerTypes.FirstOrDefault(tt => tt.probeType == transducerType);
            var transducerLabel = type.transducerLabel;

            var transducers = new List<string?>();

            // TryGetValue fails for a label absent from the text table, and the whitespace check
            // rejects None, whose text is empty. In either case the result stays an empty list, as
            // for CM_01.
            if (_transducerLabels.TryGetValue(transducerLabel, out var transducerLabelForCulture) && !string.IsNullOrWhiteSpace(transducerLabelForCulture))
            {
                var stringBuilder = new StringBuilder(transducerLabelForCulture ?? "");

                // The serial is appended only when it is both requested and present. For example,
                // IP_04 with serial 9100000 gives "IP-04 9100000", and with no serial just
                // "IP-04".
                if (addTransducerSerials && probeInformation.ProbeSerialNumber.HasValue)
                {
                    stringBuilder.Append($" {probeInformation.ProbeSerialNumber.Value}");
                }

                transducers.Add(stringBuilder.ToString());
            }

            return transducers;
        }

        /// <summary>
        /// Collects generic categories for a test record along the same route as
        /// GetTransducerLabelsWithSerial. Only IJalrovexTestInformation is read, transducer lists
        /// first and then probe fields.
        /// </summary>
        private IEnumerable<AsagGenericTransducerType> GetGenericTransducerTypes(ITestInformation? testInformation)
        {
            if (testInformation is not IJalrovexTestInformation asagTestInformation)
            {
                return Array.Empty<AsagGenericTransducerType>();
            }

            // TransducerInformation has priority over ProbeInformation
            if (asagTestInformation.HasTransducerInformation())
            {
                // The same object is passed as ITransducerInformation, and only its type and
                // serial lists are read.
                return GetGenericTransducerTypeFromTransducerInformation(asagTestInformation);
            }

            if (asagTestInformation.HasProbeInformation())
            {
                // Reached only when there are no transducer lists; the probe fields then give at
                // most one category.
                return GetGenericTransducerTypeFromProbeInformation(asagTestInformation);
            }

            // With neither kind of data present there are no categories, and
            // GetGenericTransducerNames turns that into an empty name list.
            return Array.Empty<AsagGenericTransducerType>();
        }

        /// <summary>
        /// Maps every transducer type in the list to its generic category and keeps each category
        /// once.
        /// </summary>
        private IEnumerable<AsagGenericTransducerType> GetGenericTransducerTypeFromTransducerInformation(ITransducerInformation? transducerInformation)
        {
            if (transducerInformation is null)
            {
                return Array.Empty<AsagGenericTransducerType>();
            }

            // The HashSet drops repeats, so two ear probes produce a single EarProbe. HashSet does
            // not define the order in which the categories come back.
            var transducers = new HashSet<AsagGenericTransducerType>();

            var probeTypes = transducerInformation.TransducerTypeList?.ToArray() ?? Array.Empty<int>();
            var probeSerialNumbers = transducerInformation.TransducerSerialNumberList?.ToArray() ?? Array.Empty<long>();

            // The type list alone sets the number of iterations; there is one category for each
            // listed type before duplicates are removed.
            for (var i = 0; i < probeTypes.Length; i++)
            {
                var probeType = (ProbeType) probeTypes[i];
                // A type with no serial at its index is paired with 0 rather than skipped, so
                // every type still yields a category.
                long probeSerialNumber = 0;
                if (i < probeSerialNumbers.Length)
                {
                    probeSerialNumber = probeSerialNumbers[i];
                }

                // The category comes from the first row matching the probe type. An unlisted type
                // adds the zero value of the category enum to the set.
                var genericTransducerType = GetGenericTransducerType(probeType, probeSerialNumber);
                transducers.Add(genericTransducerType);
            }

            return transducers;
        }

        /// <summary>
        /// Wraps the generic category of a probe-fields record's single probe type in a one-element
        /// collection. It returns an empty one when the record or its type is missing.
        /// </summary>
        private IEnumerable<AsagGenericTransducerType> GetGenericTransducerTypeFromProbeInformation(IProbeInformation? probeInformation)
        {
            if (probeInformation is null)
            {
                return Array.Empty<AsagGenericTransducerType>();
            }

            // Without a probe type there is no row to match, so no category is returned even if a
            // serial exists.
            if (!probeInformation.ProbeType.HasValue)
            {
                return Array.Empty<AsagGenericTransducerType>();
            }

            var transducerType = (ProbeType) probeInformation.ProbeType.Value;

            // The nullable serial is passed unchanged, and a missing serial does not stop the
            // category from being found.
            var genericTransducerType = GetGenericTransducerType(transducerType, probeInformation.ProbeSerialNumber);

            // A collection expression creates the one-element result; for example, BC_01 gives a
            // collection holding BoneConductor.
            return [genericTransducerType];
        }
    }
}
