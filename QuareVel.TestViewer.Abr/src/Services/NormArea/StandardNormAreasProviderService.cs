/*
 * Builds a catalogue of standard ABR norm area sets in the constructor by decoding raw firmware
 * data for each pairing of five patient types and twelve stimulus types. It then answers queries
 * against that catalogue. GetNormAreas filters by generic transducer type and stimulus, treating
 * NotValid and Empty as wildcards. Its overload taking raw transducer codes first reduces them to
 * one generic type. GetNormAreaId and GetTestDefinedNormAreaOrDefault each pick one set by age
 * group. GetTestDefinedNormAreaOrDefault first prefers a norm area id stored in the test's viewer
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.Extensions;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TransducerManagement.Contracts.Services;
using QuareVel.TransducerManagement.Model;

namespace QuareVel.TestViewer.Abr.Services.NormArea
{
    public class StandardNormAreasProviderService : IProvideAbrNormAreaService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        private readonly IProvideTransducerInformationService _transducerInformationService;
        private readonly AbrViewerSettingsProviderService _abrViewerSettingsProviderService;
        private readonly IProvideNormAreaPatientTypeService _normAreaPatientTypeProviderService;

        /// <summary>
        /// The collection is public and observable, but this class adds to it only during
        /// construction. Every query reads it afresh.
        /// </summary>
        public ObservableCollection<NormAreaSet> NormAreas { get; private set; }

        public StandardNormAreasProviderService([NotNull] IProvideTransducerInformationService transducerInformationService,
            [NotNull] AbrViewerSettingsProviderService abrViewerSettingsProviderService,
            [NotNull] IProvideNormAreaPatientTypeService normAreaPatientTypeProviderService)
        {
            if (transducerInformationService == null)
            {
                throw new ArgumentNullException(nameof(transducerInformationService));
            }

            if (abrViewerSettingsProviderService == null)
            {
                throw new ArgumentNullException(nameof(abrViewerSettingsProviderService));
            }

            if (normAreaPatientTypeProviderService == null)
            {
                throw new ArgumentNullException(nameof(normAreaPatientTypeProviderService));
            }

            _transducerInformationService = transducerInformationService;
            _abrViewerSettingsProviderService = abrViewerSettingsProviderService;
            _normAreaPatientTypeProviderService = normAreaPatientTypeProviderService;
            NormAreas = new ObservableCollection<NormAreaSet>();

            // The order of these two lists sets the order of NormAreas: grouped by patient type,
            // then by stimulus, then as the firmware decoding returns them. First-match lookups
            // below depend on that order.
            List<NormAreaPatientType> patientTypes = new List<NormAreaPatientType>
            {
                NormAreaPatientType.NewBorn,
                NormAreaPatientType.Child2Month,
                NormAreaPatientType.Child6Month,
                NormAreaPatientType.Child12Month,
                NormAreaPatientType.Adult
            };

            List<AbrStimulusType> stimulusTypes = new List<AbrStimulusType>
            {
                AbrStimulusType.Click,
                AbrStimulusType.Chirp,
                AbrStimulusType.HiChirp,
                AbrStimulusType.LoChirp,
                AbrStimulusType.MidChirp,
                AbrStimulusType.ToneBurst500,
                AbrStimulusType.ToneBurst750,
                AbrStimulusType.ToneBurst1000,
                AbrStimulusType.ToneBurst1500,
                AbrStimulusType.ToneBurst2000,
                AbrStimulusType.ToneBurst3000,
                AbrStimulusType.ToneBurst4000
            };

            // fill the collection
            foreach (NormAreaPatientType normAreaType in patientTypes)
            {
                // Each pairing asks the firmware provider for raw data and decodes it, so up to 60
                // lookups run while this service is constructed.
                foreach (AbrStimulusType stimulusType in stimulusTypes)
                {
                    // create norm area sets from the firmware information
                    List<NormAreaSet> normAreaSets = CreateNormAreaSetsByFirmwareDataService.CreateFromFirmwareBlob(normAreaType,
                        stimulusType, FirmwareNormAreaProviderService.GetRawNormArea(normAreaType, stimulusType));

                    // do we have any results?
                    if (normAreaSets == null || !normAreaSets.Any())
                    {
                        // Pairings without firmware data are skipped, so not every patient type
                        // and stimulus has a set.
                        continue;
                    }

                    // add the sets to our internal collection
                    foreach (NormAreaSet normAreaSet in normAreaSets)
                    {
                        NormAreas.Add(normAreaSet);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a list built at call time. Example: NotValid with Click gives every Click set
        /// for all transducers, and NotValid with Empty gives the whole catalogue.
        /// </summary>
        public IEnumerable<NormAreaSet> GetNormAreas(GenericTransducerType genericTransducerType, AbrStimulusType stimulusType)
        {
            IEnumerable<NormAreaSet> resultSet = NormAreas;

            if (genericTransducerType != GenericTransducerType.NotValid)
            {
                resultSet = resultSet.Where(n => n.GenericTransducerType == genericTransducerType);
            }

            if (stimulusType != AbrStimulusType.Empty)
            {
                resultSet = resultSet.Where(n => n.StimulusType == stimulusType);
            }

            return resultSet.ToList();
        }

        /// <summary>
        /// Returns the id of the first set matching the age group's patient type, the stimulus and
        /// the transducer exactly. Returns null when nothing matches or the input is null.
        /// </summary>
        public Guid? GetNormAreaId(IEnumerable<NormAreaSet> applicableNormAreas, int ageGroup,
            GenericTransducerType genericTransducerType, AbrStimulusType stimulusType)
        {
            if (applicableNormAreas == null)
            {
                return null;
            }

            NormAreaPatientType patientType;
            // Age groups 0 to 4 map in order to NewBorn, the 2, 6 and 12 month child types, and
            // Adult. Any other value, such as -1 or 7, falls back to NewBorn.
            switch (ageGroup)
            {
                case 0:
                    patientType = NormAreaPatientType.NewBorn;
                    break;
                case 1:
                    patientType = NormAreaPatientType.Child2Month;
                    break;
                case 2:
                    patientType = NormAreaPatientType.Child6Month;
                    break;
                case 3:
                    patientType = NormAreaPatientType.Child12Month;
                    break;
                case 4:
                    patientType = NormAreaPatientType.Adult;
                    break;
                default:
                    patientType = NormAreaPatientType.NewBorn;
                    break;
            }

            // Unlike GetNormAreas, NotValid and Empty are not wildcards here; they must equal the
            // set's own values.
            return applicableNormAreas.FirstOrDefault(na => na.PatientType == patientType &&
                                                            na.StimulusType == stimulusType && na.GenericTransducerType == genericTransducerType)?.Id;
        }

        public NormAreaSet GetNormArea(Guid normAreaId)
        {
            return NormAreas.FirstOrDefault(na => na.Id == normAreaId);
        }

        /// <summary>
        /// Converts raw transducer codes to generic types, logging and skipping any code whose
        /// lookup throws. If any code maps to EarProbe, that type wins; otherwise the first mapped
        /// type is used. With null, empty or all-failing input, the enum's default value is used.
        /// </summary>
        public ObservableCollection<NormAreaSet> GetNormAreas(int[] transducerTypeList, AbrStimulusType stimulusType)
        {
            List<GenericTransducerType> genericTransducerTypes = new List<GenericTransducerType>();

            bool probeTypeChosen = false;

            if (transducerTypeList != null)
            {
                foreach (int transducerType in transducerTypeList)
                {
                    try
                    {
                        // Casting an int to an enum does not throw, so any exception caught below
                        // comes from the transducer lookup.
                        ProbeTypes probeType = (ProbeTypes) transducerType;
                        GenericTransducerType genericTransducerType = _transducerInformationService.GetGenericTransducerType(probeType);

                        genericTransducerTypes.Add(genericTransducerType);

                        if (genericTransducerType == GenericTransducerType.EarProbe)
                        {
                            probeTypeChosen = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, string.Format("Failure while analyzing transducer type {0}.", transducerType));
                    }
                }
            }

            GenericTransducerType genericType = genericTransducerTypes.FirstOrDefault();

            if (probeTypeChosen)
            {
                genericType = GenericTransducerType.EarProbe;
            }

            return GetNormAreas(genericType, stimulusType).ToObservableCollection();
        }

        /// <summary>
        /// Returns null when the stimulus or transducer list is missing, or when the test is a
        /// quick ABR or ECochG test. Otherwise the order of preference is: the stored norm area id
        /// if it is among the matching sets, then the set for the test's age group, then a fixed
        /// set chosen by id.
        /// </summary>
        public NormAreaSet GetTestDefinedNormAreaOrDefault([NotNull] AbrQuickTestInformation abrQuickTestInformation)
        {
            if (abrQuickTestInformation == null)
            {
                throw new ArgumentNullException(nameof(abrQuickTestInformation));
            }

            NormAreaSet normAreaSet = null;

            // Settings are created before the checks below, so this call runs even when the method
            // returns null.
            var settings = _abrViewerSettingsProviderService.CreateSettingsFromTestInformation(abrQuickTestInformation);

            if (abrQuickTestInformation.StimulusType != null && (abrQuickTestInformation.TransducerTypeList?.Any() ?? false) &&
                !abrQuickTestInformation.IsQuickAbr() && !abrQuickTestInformation.IsECochG())
            {
                // The stimulus is already known to be non-null here, so the Click fallback is
                // never taken.
                AbrStimulusType stimulusType = (AbrStimulusType) (abrQuickTestInformation.StimulusType ?? (int) AbrStimulusType.Click);

                var normAreas = GetNormAreas(abrQuickTestInformation.TransducerTypeList, stimulusType);
                var patientTypes = _normAreaPatientTypeProviderService.GetPatientTypes();

                if (normAreas != null && patientTypes != null)
                {
                    // A stored id that is not among the sets for this transducer and stimulus
                    // yields null here, so the age group fallback below runs.
                    if (settings.NormAreaId.HasValue)
                    {
                        normAreaSet = normAreas.FirstOrDefault(n => n.Id == settings.NormAreaId);
                    }

                    if (normAreaSet == null)
                    {
                        NormAreaPatientType testPatientType = NormAreaPatientType.NewBorn;

                        // Age groups 0 to 4 are cast directly to NormAreaPatientType by numeric
                        // value. Null or out-of-range groups keep NewBorn.
                        if (abrQuickTestInformation.AgeGroup != null && abrQuickTestInformation.AgeGroup >= 0 &&
                            abrQuickTestInformation.AgeGroup <= 4)
                        {
                            testPatientType = (NormAreaPatientType)abrQuickTestInformation.AgeGroup.Value;
                        }

                        // The patient type list acts as a filter. If the cast value is not among
                        // its entries, selectedPatientType is null and no set matches by patient
                        // type.
                        var selectedPatientType =
                            patientTypes?.FirstOrDefault(pt => pt.Value == testPatientType);

                        // When no set has the patient type, the fixed id is tried. If that set is
                        // also absent for this transducer and stimulus, the result is null.
                        normAreaSet = normAreas.FirstOrDefault(na => na.PatientType == selectedPatientType?.Value) ??
                                      normAreas.FirstOrDefault(na => na.Id == new Guid("04D00072-E88E-43A5-8626-00B1B4A52226"));
                    }
                }
            }

            return normAreaSet;
        }

        public bool CheckFirmwareService()
        {
            return FirmwareNormAreaProviderService.CheckConsistency();
        }
    }
}
