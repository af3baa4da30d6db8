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
            switch (probeType)
            {
                case ProbeTypes.Bast:
                case ProbeTypes.Bast2:
                case ProbeTypes.PathEcc:
                case ProbeTypes.Hda200:
                case ProbeTypes.Hda280:
                case ProbeTypes.Hda300:
                case ProbeTypes.Pd81:
                case ProbeTypes.MaicoDD45:
                case ProbeTypes.Tdh39:
                case ProbeTypes.Me70:
                case (ProbeTypes)53761:
                case ProbeTypes.MaicoDD45Uncorrected:
                case ProbeTypes.MaicoDD65:
                case ProbeTypes.DD45Contra:
                    return GenericTransducerType.Headphone;
                case ProbeTypes.Er3A:
                case ProbeTypes.OtoInsert:
                case ProbeTypes.Er3C:
                case ProbeTypes.Ip30:
                case ProbeTypes.GbeEarphone:
                case ProbeTypes.Er3CMono:
                case ProbeTypes.Ip30Mono:
                case ProbeTypes.Piep:
                case ProbeTypes.Piepm:
                    return GenericTransducerType.InsertEarPhone;
                case ProbeTypes.TeoaeNewBorn:
                case ProbeTypes.TeoaeChild:
                case ProbeTypes.TeoaeChild2:
                case ProbeTypes.DpoaeNewBorn:
                case ProbeTypes.DpoaeChild:
                case ProbeTypes.DpoaeVIP:
                case ProbeTypes.DpoaeChild2:
                case ProbeTypes.DpoaeAlpha:
                case ProbeTypes.DpoaeTymp:
                case ProbeTypes.DpoaeVIP2:
                case ProbeTypes.DpoaeTymp2:
                case ProbeTypes.TalkThrough:
                case ProbeTypes.AccuScreen2Teoae:
                case ProbeTypes.AccuScreen2Dpoae:
                case ProbeTypes.AccuScreen2Coupler:
                    return GenericTransducerType.EarProbe;
                case ProbeTypes.Bone:
                case ProbeTypes.BoneWithKey:
                case ProbeTypes.B81:
                case ProbeTypes.B81WithKey:
                    return GenericTransducerType.BoneConductor;
                case ProbeTypes.GalvanicallyIsolatedFreeFieldSpeaker:
                case ProbeTypes.FreeField:
                    return GenericTransducerType.Speaker;
                case ProbeTypes.LineOut:
                case ProbeTypes.TriggerCable:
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
