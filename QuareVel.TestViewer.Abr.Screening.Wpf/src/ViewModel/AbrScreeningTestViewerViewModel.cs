/*
 * Prepares the data the ABR screening chart binds to: a smoothed trace, an optional norm-area
 * band, axis labels and the two electrode impedances. The constructor resolves services and reads
 * the norm-area settings once. Initialize then resets every bindable value and fills them from the
 * test entity. It returns early with an empty chart when the entity is not an
 * AbrQuickTestInformation or lacks a trace, scaling factors or impedances. The norm band's age
 * group comes from the patient's date of birth when the viewer context has one, and otherwise from
 * the test's own AgeGroup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts;
using QuareVel.TestViewer.Contracts.Model;
using QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels;
using QuareVel.TrackingManagement.Model;
using DevExpress.Mvvm;

namespace QuareVel.TestViewer.Abr.Screening.Wpf.ViewModel
{
    // View Model for the AbrScreeningTestViewer.
    public class AbrScreeningTestViewerViewModel : TestViewerViewModel
    {
        /// <summary>The screening curve shows the norm area of wave V.</summary>
        private const int ScreeningWaveNumber = 5;

        private readonly IProvideAbrNormAreaService _abrNormAreaProviderService;
        private readonly IProvideNormAreaAgeGroupService _normAreaAgeGroupProviderService;
        /// <summary>
        /// Both flags are read once in the constructor. Initialize uses the report flag when given
        /// a collection of test information, and this one otherwise.
        /// </summary>
        private readonly bool _isShowNormAreaConfigured;
        private readonly bool _isShowNormAreaOnReportConfigured;

        #region bindable properties

        // the Y maximum height in µV to be shown on the screen.
        public int ChartMaxYValue
        {
            get => GetProperty(() => ChartMaxYValue);
            set => SetProperty(() => ChartMaxYValue, value);
        }

        // the Y minimum height in µV to be shown on the screen.
        public int ChartMinYValue
        {
            get => GetProperty(() => ChartMinYValue);
            set => SetProperty(() => ChartMinYValue, value);
        }

        // The Y range height in µV to be shown on the screen.
        public int ChartYValueArea
        {
            get => GetProperty(() => ChartYValueArea);
            set => SetProperty(() => ChartYValueArea, value);
        }

        public IEnumerable<Tuple<int, string>> CustomYLabels
        {
            get => GetProperty(() => CustomYLabels);
            set => SetProperty(() => CustomYLabels, value);
        }

        public IEnumerable<Tuple<int, string>> CustomXLabels
        {
            get => GetProperty(() => CustomXLabels);
            set => SetProperty(() => CustomXLabels, value);
        }

        // The (abr) points containing the time delta in milliseconds and the amplitude to be shown.
        public ObservableCollection<PointF> AbrBuffer
        {
            get => GetProperty(() => AbrBuffer);
            set => SetProperty(() => AbrBuffer, value);
        }

        public bool ShowNormArea
        {
            get => GetProperty(() => ShowNormArea);
            set => SetProperty(() => ShowNormArea, value);
        }

        public ObservableCollection<Model.NormAreaDataPoint> NormAreaBuffer
        {
            get => GetProperty(() => NormAreaBuffer);
            set => SetProperty(() => NormAreaBuffer, value);
        }

        public IProvideTestDetailResultTextService TestDetailResultTextProviderService
        {
            get => GetProperty(() => TestDetailResultTextProviderService);
            set => SetProperty(() => TestDetailResultTextProviderService, value);
        }

        public double ImpedanceWhite
        {
            get => GetProperty(() => ImpedanceWhite);
            set => SetProperty(() => ImpedanceWhite, value);
        }

        public double ImpedanceRed
        {
            get => GetProperty(() => ImpedanceRed);
            set => SetProperty(() => ImpedanceRed, value);
        }

        #endregion

        /// <summary>
        /// Loads the tracking configuration and viewer settings immediately, so later changes to
        /// the settings are not seen by this instance.
        /// </summary>
        public AbrScreeningTestViewerViewModel(
            ITypeResolverService typeResolverService,
            IProvideAbrNormAreaService abrNormAreaProviderService,
            IProvideNormAreaAgeGroupService normAreaAgeGroupProviderService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService,
            ILoadConfigurationService<AbrScreeningWpfTestViewerSettings> loadTestViewerSettings)
            : base(typeResolverService)
        {
            _abrNormAreaProviderService = abrNormAreaProviderService ?? throw new ArgumentNullException(nameof(abrNormAreaProviderService));
            _normAreaAgeGroupProviderService =
                normAreaAgeGroupProviderService ?? throw new ArgumentNullException(nameof(normAreaAgeGroupProviderService));

            // A missing tracking configuration id falls back to the factory-default signature.
            var trackingSystemConfigurationId = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId ??
                                                Signatures.FactoryDefaultSettings;

            // The result text service is looked up by the pair of tracking configuration id and
            // the ABR quick test signature.
            TestDetailResultTextProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideTestDetailResultTextService>(
                (trackingSystemConfigurationId, Signatures.TestAbrQuick));

            // Both buffers are created here so Initialize can clear them in place.
            AbrBuffer = new ObservableCollection<PointF>();
            NormAreaBuffer = new ObservableCollection<Model.NormAreaDataPoint>();

            AbrScreeningWpfTestViewerSettings abrScreeningWpfTestViewerSettings =
                loadTestViewerSettings.Load();

            _isShowNormAreaConfigured =
                abrScreeningWpfTestViewerSettings.ShowNormArea;

            _isShowNormAreaOnReportConfigured =
                abrScreeningWpfTestViewerSettings.ShowNormAreaOnReport;
        }

        /// <summary>
        /// Every call resets the axes, buffers, labels and ShowNormArea before reading the entity,
        /// so a repeated call with an unusable entity leaves an empty chart rather than the
        /// previous test.
        /// </summary>
        public override void Initialize(object parameter)
        {
            // Runs before TestEntity and TestViewerContext are read below.
            base.Initialize(parameter);
            bool isNormAreaVisible = false;

            // A collection of test information selects the report setting; when that setting is
            // off, the on-screen setting is not consulted.
            if (parameter is IEnumerable<AudiologyTestManagement.Model.AudiologyTestInformation>)
            {
                if (_isShowNormAreaOnReportConfigured)
                {
                    isNormAreaVisible = true;
                }
            }
            else if (_isShowNormAreaConfigured)
            {
                isNormAreaVisible = _isShowNormAreaConfigured;
            }

            // Fixed range of -300 to 300, so ChartYValueArea becomes 300 + 300 = 600.
            ChartMinYValue = -300;
            ChartMaxYValue = 300;
            ChartYValueArea = ChartMaxYValue + ChartMinYValue * -1;

            AbrBuffer?.Clear();
            NormAreaBuffer?.Clear();

            // Stays false unless a norm area entity is found below.
            ShowNormArea = false;

            CustomYLabels = new List<Tuple<int, string>> { new(0, string.Empty)};
            // Labels every 2 units from 0 to 12, matching trace positions i / 16, so label 12 sits
            // at sample 192.
            CustomXLabels = new List<Tuple<int, string>>
            {
                new(0,"0"),
                new (2,"2"),
                new (4,"4"),
                new (6,"6"),
                new (8,"8"),
                new (10,"10"),
                new (12,"12"),
            };

            // The scaling factors and both impedance lists each need at least one entry, since
            // only index 0 of each is read below.
            if (TestEntity is not AbrQuickTestInformation quickTestInformation ||
                quickTestInformation.AbrTrace1 == null || quickTestInformation.AbrTrace1.Length == 0 ||
                quickTestInformation.AbrTraceScalingFactorList == null ||
                quickTestInformation.AbrTraceScalingFactorList.Length == 0 ||
                quickTestInformation.ElectrodeImpedance1List == null ||
                quickTestInformation.ElectrodeImpedance1List.Length == 0 ||
                quickTestInformation.ElectrodeImpedance2List == null ||
                quickTestInformation.ElectrodeImpedance2List.Length == 0)
            {
                return;
            }

            if (isNormAreaVisible)
            {            
                // A known date of birth takes precedence over the test's stored AgeGroup.
                if (TestViewerContext?.PatientDoB.HasValue == true)
                {
                    // The age group spans from the date of birth to the test timestamp, or to the
                    // creation time when no timestamp is set.
                    NormAreaPatientType normAreaPatientTye =
                        _normAreaAgeGroupProviderService.GetByTimeSpan(TestViewerContext.PatientDoB.Value,
                            quickTestInformation.TestTimeStamp ?? quickTestInformation.Created);

                    NormAreaEntity normAreaEntity =
                        _abrNormAreaProviderService.GetNormArea(normAreaPatientTye, quickTestInformation, ScreeningWaveNumber);

                    if (normAreaEntity != null)
                    {
                        // Two points at the truncated Start and End values, each spanning the full
                        // Y range, form a vertical band between them.
                        ObservableCollection<Model.NormAreaDataPoint> normAreaPoints =
                            new()
                            {
                                new Model.NormAreaDataPoint((int)normAreaEntity.Start, ChartMinYValue,
                                    ChartMaxYValue),
                                new Model.NormAreaDataPoint((int)normAreaEntity.End, ChartMinYValue, ChartMaxYValue)
                            };

                        NormAreaBuffer = normAreaPoints;
                        ShowNormArea = normAreaPoints?.Any() ?? false;
                    }
                }

                else if (quickTestInformation.AgeGroup.HasValue)
                {
                    // Only stored values 0 to 4 are cast to NormAreaPatientType; any other value
                    // leaves the norm area hidden.
                    if (quickTestInformation.AgeGroup.Value > -1 &&
                        quickTestInformation.AgeGroup.Value <= 4)
                    {
                        NormAreaEntity normAreaEntity =
                            _abrNormAreaProviderService.GetNormArea((NormAreaPatientType)quickTestInformation.AgeGroup.Value,
                                quickTestInformation, ScreeningWaveNumber);

                        if (normAreaEntity != null)
                        {
                            ObservableCollection<Model.NormAreaDataPoint> normAreaPoints =
                                new()
                                {
                                    new Model.NormAreaDataPoint((int)normAreaEntity.Start, ChartMinYValue,
                                        ChartMaxYValue),
                                    new Model.NormAreaDataPoint((int)normAreaEntity.End, ChartMinYValue, ChartMaxYValue)
                                };

                            NormAreaBuffer = normAreaPoints;
                            ShowNormArea = normAreaPoints?.Any() ?? false;
                        }
                    }
                }
            }

            // Centred moving average: after step i, the sum holds samples i-3 through i+4, clipped
            // to the trace, and is always divided by 2N = 8.
            const int N = 4;
            int sum = 0;

            // Starting at -N primes the sum with samples 0 to 3, so the first point, at i = 0,
            // averages samples 0 to 4.
            for (int i = -N; i < quickTestInformation.AbrTrace1.Length; i++)
            {
                if (i >= N)
                {
                    // Drops the sample leaving the window; at i = 4 that is sample 0, leaving
                    // samples 1 to 8.
                    sum -= quickTestInformation.AbrTrace1[i - N];
                }

                // Adds the sample entering the window until the trace ends. Near either edge fewer
                // than 8 samples are summed, but the divisor stays 8, so edge values are pulled
                // toward zero.
                if (i < quickTestInformation.AbrTrace1.Length - N)
                {
                    sum += quickTestInformation.AbrTrace1[i + N];
                }

                if (i >= 0)
                {
                    // Integer division truncates toward zero, for example a sum of 20 gives 2 and
                    // -20 gives -2.
                    int avg = sum / (2 * N);

                    // X is the sample index over 16, so sample 32 plots at 2; Y uses only the
                    // first scaling factor.
                    AbrBuffer?.Add(
                        new PointF(
                            x: i / 16.0f,
                            y: avg * quickTestInformation.AbrTraceScalingFactorList[0]));
                }
            }

            // Only the first entry of each impedance list is shown, divided by 10, so 45 becomes
            // 4.5.
            ImpedanceWhite = quickTestInformation.ElectrodeImpedance1List[0] / 10.0d;
            ImpedanceRed = quickTestInformation.ElectrodeImpedance2List[0] / 10.0d;
        }
    }
}
