using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TransducerManagement.Contracts.Services;
using QuareVel.TransducerManagement.Model;
using System;
using System.Linq;
using System.Text;

namespace QuareVel.InstrumentManagement.Services.Transducers
{
    /// <summary>
    /// Helper class, that provides transducer type names
    /// </summary>
    public class TransducerInformationService : IProvideTransducerInformationService
    {
        private readonly IProvideStaticResourcesService _resourceDeliveryService;

        /// <summary>
        /// Create an instance of TransducerInformationService
        /// </summary>
        /// <param name="resourceDeliveryService">Translation provider used to obtain translations of transducer types and names</param>
        /// <exception cref="ArgumentNullException">Thrown when resourceDeliveryService is null</exception>
        public TransducerInformationService(IProvideStaticResourcesService resourceDeliveryService)
        {
            if (resourceDeliveryService == null)
                throw new ArgumentNullException("resourceDeliveryService");
            this._resourceDeliveryService = resourceDeliveryService;
        }

        /// <summary>
        /// Maps the numeric probe type code to its generic family; any code not listed gives
        /// NotValid.
        /// </summary>
        public GenericTransducerType GetGenericTransducerType(ProbeTypes probeType)
        {
            switch ((int)probeType)
            {
                case 34304:
                case 34305:
                case 34306:
                case 41472:
                case 41600:
                case 41728:
                case 53377:
                case 53392:
                case 53393:
                case 53394:
                case 53761:
                case 56646:
                case 56677:
                case 56678:
                    return GenericTransducerType.Headphone;
                case 41530:
                case 41531:
                case 41533:
                case 41534:
                case 41546:
                case 41547:
                case 41548:
                case 41779:
                case 41780:
                    return GenericTransducerType.InsertEarPhone;
                case 34577:
                case 34578:
                case 34579:
                case 34833:
                case 34834:
                case 34835:
                case 34836:
                case 34837:
                case 34838:
                case 34839:
                case 34840:
                case 52931:
                case 65029:
                case 65031:
                case 65043:
                    return GenericTransducerType.EarProbe;
                case 2929:
                case 2930:
                case 2945:
                case 2946:
                    return GenericTransducerType.BoneConductor;
                case 41726:
                case 41727:
                    return GenericTransducerType.Speaker;
                case 41712:
                case 52930:
                    return GenericTransducerType.Other;
                default:
                    return GenericTransducerType.NotValid;
            }
        }

        public string GetGenericTransducerTypeName(int probeType)
        {
            string result;
            var type = GetGenericTransducerType((ProbeTypes)probeType); 
            // NotValid types and types without a translation both give an empty string.
            return type != GenericTransducerType.NotValid && _resourceDeliveryService.TryGet(type, out result) ? result : string.Empty;
        }

        /// <summary>
        /// Gets all transducer information concatenated as string
        /// </summary>
        /// <param name="transducerTypes">Key codes for transducer types as int array</param>
        /// <param name="transducerSerials">Transducer serial numbers as an array of long</param>
        /// <returns>List of translated transducer information, empty string if parameters are invalid</returns>
        public string Get(int[] transducerTypes, long[] transducerSerials)
        {
            // We expect the array of transducer types and the array of transducer serial numbers to have equal length
            if (transducerTypes.Length != transducerSerials.Length)
            {
                return string.Empty;
            }

            string result = null;
            for (int i = 0; i < transducerTypes.Length; i++)
            {
                object transducerType = null;
                transducerType = GetProbeTypeName(transducerTypes[i]);
                // Serials are printed even when the type name is empty, which gives entries such
                // as " 123".
                string type = string.Format("{0} {1}",transducerType , transducerSerials[i]);
                // Once the joined result is non-empty, each further entry is appended after " / ".
                if (i > 0 && !string.IsNullOrEmpty(result))
                {
                    result += " / " + type;
                }
                else
                {
                    result = type;
                }
            }

            return result ?? string.Empty;
        }

        /// <summary>
        /// Returns the user visible name associated with the given probe type
        /// </summary>
        /// <param name="probeType">Probe type</param>
        /// <returns>User-visible probe type name</returns>
        public string GetProbeTypeName(int? probeType)
        {
            string probeTypeName;
            if (this._resourceDeliveryService.TryGet<ProbeTypes>(probeType, out probeTypeName))
            {
                return probeTypeName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets a probe's generic types, concatenated as string
        /// </summary>
        /// <param name="probeTypes">Probe type key codes as an array of integers</param>
        /// <returns><paramref name="probeTypes"/> generic types list as a single string, which contains generic transducer types, separated by coma</returns>
        public string GetGenericProbeTypeNames(int[] probeTypes)
        {
            // Empty names are skipped, so only generic types that were resolved are joined with ",
            // ".
            if (probeTypes == null || probeTypes.Length == 0 || !probeTypes.Any())
            {
                return string.Empty;
            }
            var genericProbeTypeNames = new StringBuilder();
            string separator = "";
            foreach (var probeType in probeTypes)
            {
                var genericProbeTypeName = GetGenericTransducerTypeName(probeType);
                if (!string.IsNullOrEmpty(genericProbeTypeName))
                {
                    genericProbeTypeNames.AppendFormat("{0}{1}", separator, genericProbeTypeName);
                    separator = ", ";
                }
            }
            return genericProbeTypeNames.ToString();
        }
    }
}
