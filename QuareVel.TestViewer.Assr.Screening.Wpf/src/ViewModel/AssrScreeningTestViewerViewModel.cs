/*
 * Turns a stored ASSR screening test into the values the viewer binds: the start-level text, the
 * highest electrode impedances and one chart model per test point. The constructor chooses the
 * result-text service by the tracking-system configuration id. Initialize runs each time a test is
 * shown. It clears earlier values, reads settings and points through the flash-to-PC data
 * converter, builds each chart's curve and fail zone, and sorts the charts by frequency.
 */
using DevExpress.Mvvm.POCO;
using Microsoft.Extensions.Logging;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Assr;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Assr.Screening.Wpf.Model;
using QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace QuareVel.TestViewer.Assr.Screening.Wpf.ViewModel
{
    public class AssrScreeningTestViewerViewModel : TestViewerViewModel
    {
        private readonly IConvertFlashToPcDataValueService _flashDataToPcConverterService;

        /// <summary>
        /// Service to build short text information.
        /// </summary>
        public IProvideTestDetailResultTextService TestDetailResultTextProviderService
        {
            get => GetProperty(() => TestDetailResultTextProviderService);
            set => SetProperty(() => TestDetailResultTextProviderService, value);
        }

        public string AssrStartLevel
        {
            get => GetProperty(() => AssrStartLevel);
            set => SetProperty(() => AssrStartLevel, value);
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

        public IEnumerable<AssrPointItemModel> AssrSingleTests
        {
            get => GetProperty(() => AssrSingleTests);
            set => SetProperty(() => AssrSingleTests, value);
        }

        public AssrScreeningTestViewerViewModel
        (
            ITypeResolverService typeResolverService,
            ILoadConfigurationService<QuareVel.TrackingManagement.Model.TrackingSystemConfiguration> loadTrackingSystemConfigurationService,
            IConvertFlashToPcDataValueService flashDataToPcConverterService
        ) : base(typeResolverService)
        {
            // Falls back to the factory-default settings id when no configuration id is stored.
            var settingsId = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;
            _flashDataToPcConverterService = flashDataToPcConverterService ?? throw new ArgumentNullException(nameof(flashDataToPcConverterService));

            TestDetailResultTextProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideTestDetailResultTextService>(settingsId);
        }

        /// <inheritdoc/>
        public override void Initialize(object parameter)
        {
            // Runs before TestEntity is read below.
            base.Initialize(parameter);

            // Cleared first, so a non-ASSR entity leaves no charts or impedances from a previously
            // shown test.
            AssrSingleTests = null;
            ImpedanceWhite = 0;
            ImpedanceRed = 0;

            if (!(TestEntity is AssrTestInformation assrTestInformation))
            {
                return;
            }

            // Missing settings become a default AssrSetting; a start level of 35, for example,
            // gives "CHIRP, 35 dB nHL", and a null start level gives an empty string.
            var assrSettings = assrTestInformation.GetAssrSetting(_flashDataToPcConverterService) ?? new AssrSetting();
            AssrStartLevel = assrSettings?.StartLevel != null ? $"CHIRP, {assrSettings.StartLevel} dB nHL" : string.Empty;

            // A null list becomes empty, so with no points both impedance maxima below are null
            // and end up as 0.
            var assrPoints = assrTestInformation.GetAssrPointList(_flashDataToPcConverterService)?.ToList() ?? new List<AssrPoint>();

            var plotList = new List<AssrPointItemModel>();
            if (assrPoints.Any())
            {
                foreach (var assrPoint in assrPoints)
                {
                    if (assrPoint != null)
                    {
                        var pointItem = new AssrPointItemModel()
                        {
                            AxisYStart = 0,
                            AxisYEnd = 100,
                            AxisXDescription = GetAxisDescription(assrPoint.Frequency),
                            AxisXStart = 0,
                            AxisXEnd = 120,
                            TestResult = assrPoint.DeviceTestResult,
                            Ear = assrPoint.EarCode,
                            Frequency = (int)assrPoint.Frequency
                        };

                        var values = new List<PointF>();
                        // The loop does not run when CriticalCurve is null, because comparing i
                        // with a null length is false.
                        for (int i = 0; i < assrPoint.CriticalCurve?.Length; ++i)
                        {
                            // A byte of 255 ends the curve, and samples after it are not plotted.
                            if (assrPoint.CriticalCurve[i] == byte.MaxValue)
                            {
                                break;
                            }

                            // With AxisXEnd at 120, sample i lands at x = i + 1, so sample 0 is at
                            // 1 and sample 119 at 120; y is the raw byte.
                            var x = (float)((i + 1) / 120.0) * pointItem.AxisXEnd;
                            var y = (float)assrPoint.CriticalCurve[i];
                            values.Add(new PointF(x, y));
                        }

                        pointItem.Values = values;

                        // Here 120 / 2 = 60 and 100 / 100 * 80 = 80, so the fail zone spans (60,
                        // 0) to (120, 80); because of integer division, an AxisYEnd below 100
                        // would give 0.
                        var failXStart = pointItem.AxisXEnd / 2;
                        var failYStart = pointItem.AxisYEnd / 100 * 80;
                        pointItem.FailZone = new List<PointF>()
                        {
                            new PointF(failXStart, 0),
                            new PointF(pointItem.AxisXEnd, failYStart)
                        };
                        plotList.Add(pointItem);
                    }
                }
            }

            // Sorted by frequency in ascending order.
            AssrSingleTests = plotList.OrderBy(t => t?.Frequency).ToList();
            // Takes the highest end impedance over all points and rounds it to one decimal, so
            // 4.26 shows as 4.3; null points are skipped.
            ImpedanceWhite = Math.Round(assrPoints.Max(p => p?.Impedance0EndInKOhm) ?? 0, 1);
            ImpedanceRed = Math.Round(assrPoints.Max(p => p?.Impedance1EndInKOhm) ?? 0, 1);
        }

        /// <summary>
        /// Below 1000 gives "300Hz - 1k", 1000 to 2999 gives "1k - 3k" and 3000 to 9999 gives "3k -
        /// 10k". Anything higher is shown exactly, so 12000 gives "12000 Hz".
        /// </summary>
        public string GetAxisDescription(int frequency)
        {
            if (frequency < 1000)
            {
                return "300Hz - 1k";
            }

            if (frequency < 3000)
            {
                return "1k - 3k";
            }

            if (frequency < 10000)
            {
                return "3k - 10k";
            }

            return $"{frequency} Hz";
        }
    }
}
