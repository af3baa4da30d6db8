/*
 * Serves ABR norm areas from one cached collection, built on first use by decoding firmware norm
 * data for every pairing of five patient types and twelve stimulus types. Lookups map probe or
 * transducer codes to a generic transducer type. They then pick the first cached set matching
 * patient type, transducer and stimulus, and ask it for one latency range at a given wave,
 * stimulus level and rate. Set-level queries return fresh filtered copies, so the cached
 * collection is filled only during initialization.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.TransducerInformation;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;
using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr.NormArea
{
    internal class StandardNormAreasProviderService : IProvideAbrNormAreaService 
    {
        private readonly ILogger _logger;
        private readonly IProvideAsagTransducerInformationService _asagTransducerInformationService;
        private readonly IProvideGenericTransducerInformationService _genericTransducerInformationProviderService;
        private readonly IProvideFirmwareNormAreaService _firmwareNormAreaProviderService;
        private readonly ICreateNormAreaSetsByFirmwareDataService _createNormAreaByFirmwareDataService;
        /// <summary>
        /// Lazy with a factory and the default mode runs InitializeNormAreas once even under
        /// concurrent first access, and caches any exception it throws so later accesses rethrow
        /// it.
        /// </summary>
        private readonly Lazy<ObservableCollection<NormAreaSet>> _lazyNormAreas;

        public StandardNormAreasProviderService(ILogFactoryService logFactoryService,
            IProvideAsagTransducerInformationService asagTransducerInformationService,
            IProvideGenericTransducerInformationService genericTransducerInformationProviderService,
            IProvideFirmwareNormAreaService firmwareNormAreaProviderService,
            ICreateNormAreaSetsByFirmwareDataService createNormAreaByFirmwareDataService)
        {
            _asagTransducerInformationService = asagTransducerInformationService ??
                                                throw new ArgumentNullException(nameof(asagTransducerInformationService));
            _genericTransducerInformationProviderService = genericTransducerInformationProviderService ??
                                                           throw new ArgumentNullException(nameof(genericTransducerInformationProviderService));
            _firmwareNormAreaProviderService = firmwareNormAreaProviderService ??
                                               throw new ArgumentNullException(nameof(firmwareNormAreaProviderService));
            _createNormAreaByFirmwareDataService = createNormAreaByFirmwareDataService ??
                                                   throw new ArgumentNullException(nameof(createNormAreaByFirmwareDataService));

            _logger = logFactoryService.Create(Constants.LoggerName);

            // Creating the Lazy does no work; firmware data is read only when a lookup first
            // touches Value.
            _lazyNormAreas = new Lazy<ObservableCollection<NormAreaSet>>(InitializeNormAreas);
        }

        /// <summary>
        /// A NotValid transducer or Empty stimulus acts as a wildcard and skips that filter. The result
        /// is a copied list, so callers cannot change the cached set.
        /// </summary>
        private IEnumerable<NormAreaSet> GetNormAreas(AsagGenericTransducerType genericTransducerType, AbrStimulusType stimulusType)
        {
            IEnumerable<NormAreaSet> areas = _lazyNormAreas.Value;
            if (genericTransducerType != AsagGenericTransducerType.NotValid)
            {
                // The null-conditional comparison is false for null entries, so they drop out
                // whenever a filter is applied.
                areas = areas.Where(n => n?.AsagGenericTransducerType == genericTransducerType);
            }

            if (stimulusType != AbrStimulusType.Empty)
            {
                areas = areas.Where(n => n?.StimulusType == stimulusType);
            }

            return(areas.ToList());
        }

        /// <summary>
        /// Maps the probe code to a generic transducer type, takes the first matching cached set
        /// and reads the range at a fixed rate of 10; a missing set yields null.
        /// </summary>
        public NormAreaEntity GetNormArea(NormAreaPatientType patientType, int probeType, AbrStimulusType stimulusType, int waveNumber, int stimulusLevel)
        {
            var genericTransducerType = _genericTransducerInformationProviderService.Get((ProbeType) probeType);
            // First match wins; the cache is ordered by patient type, then stimulus type, then the
            // order the firmware creator returned.
            var normArea = _lazyNormAreas.Value.FirstOrDefault(na => na != null &&
                                                                     na.PatientType == patientType &&
                                                                     na.AsagGenericTransducerType ==
                                                                     genericTransducerType &&
                                                                     na.StimulusType == stimulusType);
            return normArea?.GetSingleNormLatencyRange(normArea.Name, waveNumber, stimulusLevel,10 );
        }

        /// <summary>
        /// Accepts only ABR quick tests; any other test type, a test without an ear probe, or one
        /// lacking a stimulus type or level returns null, while a null test throws.
        /// </summary>
        public NormAreaEntity GetNormArea(NormAreaPatientType patientType, ITestInformation testInformation, int waveNumber)
        {
            if (testInformation == null)
            {
                throw new ArgumentNullException(nameof(testInformation));
            }

            if (testInformation is not AbrQuickTestInformation abrQuickTestInformation)
            {
                return null;
            }

            // Several transducers may be reported, but norms are looked up for the ear probe only,
            // regardless of what else is present.
            var genericTransducerTypes = _asagTransducerInformationService.GetTransducerInformation(abrQuickTestInformation).ToArray();
            var isEar =  genericTransducerTypes.Contains(AsagGenericTransducerType.EarProbe);
            AsagGenericTransducerType? genericTransducerType;
            // Norms apply when an ear probe is present.
            if (isEar)
            {
                genericTransducerType = AsagGenericTransducerType.EarProbe;
            }
            else
            {
                return null;    // No known transducer;
            }

            if (!abrQuickTestInformation.StimulusType.HasValue || !(abrQuickTestInformation.StimulusLevel?.Any() ?? false))
            {
                return null;
            }

            // Only the first stimulus level is used when several are present.
            var stimulusLevelValue = abrQuickTestInformation.StimulusLevel[0];
            var rateInHz = 10;
            if (abrQuickTestInformation.InterStimulusInterval.HasValue)
            {
                // Integer division: an interval of 1600 gives 16000 / 1600 = 10, 800 gives 20, and
                // any interval above 16000 gives 0; an interval of 0 throws DivideByZeroException.
                rateInHz = 16000 / abrQuickTestInformation.InterStimulusInterval.Value;
            }
            
            // The raw stimulus number is cast straight to AbrStimulusType, so a number matching no
            // cached set gives a null result.
            var stimulusType = (AbrStimulusType) abrQuickTestInformation.StimulusType.Value;
            var normArea = _lazyNormAreas.Value.FirstOrDefault(na => na != null &&
                                                                     na.PatientType == patientType &&
                                                                     na.AsagGenericTransducerType ==
                                                                     genericTransducerType &&
                                                                     na.StimulusType == stimulusType);

            // When rate mode is on and a rate mode level is set, that level replaces the
            // interval-derived rate.
            if (abrQuickTestInformation.IsRateModeEnabled() && abrQuickTestInformation.RateModeLevel.HasValue)
            {
                 return normArea?.GetSingleNormLatencyRange(normArea.Name,waveNumber, stimulusLevelValue, abrQuickTestInformation.RateModeLevel.Value);
            }

            return (abrQuickTestInformation.StimulusLevel?.Any() ?? false) ? normArea?.GetSingleNormLatencyRange(normArea.Name,waveNumber, stimulusLevelValue, rateInHz) : null;
        }

        /// <summary>
        /// Returns null when no cached set has this id.
        /// </summary>
        public NormAreaSet GetNormArea(Guid normAreaId) => _lazyNormAreas.Value.FirstOrDefault( na => na != null && na.Id == normAreaId);

        /// <summary>
        /// Reduces several transducer codes to one generic type: EarProbe if any code maps to it,
        /// otherwise the first code that mapped. The result is a new collection on each call.
        /// </summary>
        public ObservableCollection<NormAreaSet> GetNormAreas(int[] transducerTypeList, AbrStimulusType stimulusType)
        {
            var tTypeList = new List<AsagGenericTransducerType>();
            var exactWasIncluded = false;
            foreach (var transducerType in transducerTypeList)
            {
                // A code that fails to map is logged and skipped, so one bad entry does not abort
                // the lookup.
                try
                {
                    var asagGenericTransducerType = _asagTransducerInformationService.GetGenericTransducerType(transducerType);
                    tTypeList.Add(asagGenericTransducerType);
                    if (asagGenericTransducerType == AsagGenericTransducerType.EarProbe)
                    {
                        exactWasIncluded = true;
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Failure while analyzing transducer type {transducerType}.");
                }
            }

            // With no code mapped, this is the enum's default value, which is then passed on as
            // the transducer filter.
            var genericTransducerType = tTypeList.FirstOrDefault();
            if (exactWasIncluded)
            {
                genericTransducerType = AsagGenericTransducerType.EarProbe;
            }

            var normAreaList = GetNormAreas(genericTransducerType, stimulusType);
            ObservableCollection<NormAreaSet> resultCollection = null;
            if (normAreaList != null)
            {
                resultCollection = new ObservableCollection<NormAreaSet>(normAreaList);
            }

            return (resultCollection ?? (new ObservableCollection<NormAreaSet>()));
        }

        /// <summary>
        /// Builds the cache from 5 patient types × 12 stimulus types = 60 firmware reads, each raw
        /// blob decoded into zero or more sets and appended in loop order.
        /// </summary>
        private ObservableCollection<NormAreaSet> InitializeNormAreas()
        {
            var normAreas = new ObservableCollection<NormAreaSet>();

            var patientTypeList = new List<NormAreaPatientType>
            {
                NormAreaPatientType.NewBorn, NormAreaPatientType.Child2Month, NormAreaPatientType.Child6Month,NormAreaPatientType.Child12Month,NormAreaPatientType.Adult
            };
            var stimulusTypeList = new List<AbrStimulusType>
                {AbrStimulusType.Click, AbrStimulusType.Chirp, AbrStimulusType.HiChirp, AbrStimulusType.LoChirp, AbrStimulusType.MidChirp, AbrStimulusType.ToneBurst500,AbrStimulusType.ToneBurst750, AbrStimulusType.ToneBurst1000,AbrStimulusType.ToneBurst1500,AbrStimulusType.ToneBurst2000,AbrStimulusType.ToneBurst3000,AbrStimulusType.ToneBurst4000};

            foreach (var patientType in patientTypeList)
            {
                foreach (var stimulusType in stimulusTypeList)
                {
                    // ToList decodes the blob once, so the emptiness check and the copy loop do
                    // not enumerate the creator's result twice.
                    var normAreasInFirmware = _createNormAreaByFirmwareDataService
                        .CreateFromFirmwareBlob(patientType, stimulusType,
                            _firmwareNormAreaProviderService.GetRawNormArea(patientType, stimulusType)).ToList();
                    // Pairings with no firmware data add nothing.
                    if (!normAreasInFirmware.Any())
                    {
                        continue;
                    }

                    foreach (var normAreaInFirmware in normAreasInFirmware)
                    {
                        normAreas.Add(normAreaInFirmware);
                    }
                }
            }

            return normAreas;
        }
    }
}
