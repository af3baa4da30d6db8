/*
 * Builds the chart data for a TEOAE screening result by reading the test entity that the base view
 * model holds after Initialize. The constructor resolves a result-text service from the tracking
 * system configuration and sets fixed axis labels. Initialize turns the two halves of the raw
 * graph list into a scaled, faded-in and negated waveform in milliseconds. It then picks peak
 * points from that waveform and widens the Y axis limits to fit. The results are built in local
 * collections and published only at the end.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels;
using QuareVel.TrackingManagement.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick;

namespace QuareVel.TestViewer.Teoae.Screening.Wpf.ViewModel;

/// <summary>
/// Class that provides an view model for a TEOAE screening test viewer
/// </summary>
public class TeoaeScreeningTestViewerViewModel
    : TestViewerViewModel
{

    /// <summary>
    /// Gets or sets the service that provides the test detail result texts
    /// </summary>
    public IProvideTestDetailResultTextService TestDetailResultTextProviderService
    {
        get => GetProperty(() => TestDetailResultTextProviderService);
        set => SetProperty(() => TestDetailResultTextProviderService, value);
    }

    /// <summary>
    /// Gets or sets the TEOAE buffer
    /// </summary>
    public ObservableCollection<PointF> TeoaeBuffer
    {
        get => GetProperty(() => TeoaeBuffer);
        set => SetProperty(() => TeoaeBuffer, value);
    }

    /// <summary>
    /// Gets or sets the TEOAE peaks
    /// </summary>
    public ObservableCollection<PointF> TeoaePeaks
    {
        get => GetProperty(() => TeoaePeaks);
        set => SetProperty(() => TeoaePeaks, value);
    }

    /// <summary>
    /// Gets or sets the custom x labels 
    /// </summary>
    public IEnumerable<Tuple<int, string>> CustomXLabels
    {
        get => GetProperty(() => CustomXLabels);
        set => SetProperty(() => CustomXLabels, value);
    }

    /// <summary>
    /// Gets or sets the custom y labels 
    /// </summary>
    public IEnumerable<Tuple<int, string>> CustomYLabels
    {
        get => GetProperty(() => CustomYLabels);
        set => SetProperty(() => CustomYLabels, value);
    }

    /// <summary>
    /// Gets or sets the y Axis high watermark
    /// </summary>
    public float YAxisHighWatermark
    {
        get => GetProperty(() => YAxisHighWatermark);
        set => SetProperty(() => YAxisHighWatermark, value);
    }

    /// <summary>
    /// Gets or sets the y Axis low watermark 
    /// </summary>
    public float YAxisLowWatermark
    {
        get => GetProperty(() => YAxisLowWatermark);
        set => SetProperty(() => YAxisLowWatermark, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TeoaeScreeningTestViewerViewModel"/> class.
    /// </summary>
    /// <param name="typeResolverService">Type resolver service</param>
    /// <param name="loadTrackingSystemConfigurationService">Load configuration service</param>
    public TeoaeScreeningTestViewerViewModel(ITypeResolverService typeResolverService, ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        : base(typeResolverService)
    {
        // A missing configuration id falls back to the factory default signature, so a service is
        // still resolved by id.
        var trackingSystemConfigurationId = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;
        
        TestDetailResultTextProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideTestDetailResultTextService>(trackingSystemConfigurationId);

        TeoaeBuffer = [];
        TeoaePeaks = [];

        // Y ticks sit at plus and minus 3 with empty text, so only the tick marks show.
        CustomYLabels = [
            new(3, string.Empty),
            new(-3, string.Empty)];

        // X ticks are in milliseconds, matching the time values that Initialize computes.
        CustomXLabels = [
            new(0, "0 ms"),
            new(5, "5 ms"),
            new(10, "10 ms"),
            new(13, "13 ms")];
    }

    /// <inheritdoc/>
    public override void Initialize(object parameter)
    {
        base.Initialize(parameter);

        // If the entity is not a quick TEOAE result, the method returns after this, and the
        // watermark properties keep their earlier values.
        TeoaeBuffer?.Clear();
        TeoaePeaks?.Clear();
        
        // These are the smallest Y limits; samples can only widen them.
        var yAxisHighWatermark = 7f;
        var yAxisLowWatermark = -7f;

        var buffer = new ObservableCollection<PointF>();
        var peaks = new ObservableCollection<PointF>();
        
        if (TestEntity is not TeoaeQuickTestInformation testInfo)
        {
            return;
        }

        // The origin point shifts every sample by one slot, which the peak mapping below relies
        // on.
        buffer.Add(new PointF(0.0f, 0.0f));

        int step = 40;
        // The first half of GraphList is paired with the second half, so index i matches index i +
        // graphCount.
        int graphCount = (testInfo.GraphList?.Length ?? 0) / 2;
        double m = 0.0;
        // This is the rate in samples per millisecond. With the default 16000 Hz it is 16, so
        // sample 40 plots at 2.5 ms.
        float frequency = testInfo.FrequencySamplingRate.GetValueOrDefault(16000) / 1000f;
        for (int i = step; i < graphCount; ++i)
        {
            // m rises from 0 at sample 40 to 1 at sample 60 and then stays at 1, which fades in
            // the start of the waveform.
            if (i < step + 21)
            {
                m = (i - step) / 20.0;
            }

            if ((testInfo.GraphScaleList?.Length ?? 0) > 1)
            {
                if ((testInfo.GraphList?.Length ?? 0) > i + graphCount)
                {
                    // The two halves are weighted by the first two scale factors and summed. A
                    // null part skips the sample.
                    double? value = testInfo.GraphScaleList?[0] * testInfo.GraphList?[i]
                        + testInfo.GraphScaleList?[1] * testInfo.GraphList?[i + graphCount];

                    float index = i / frequency;
                    var negatedHalfM = -0.5 * m;
                    // The sum is halved, negated and faded in. For example, at i = 50, m is 0.5,
                    // so a sum of 4 gives -1.
                    var calculatedValue = value * negatedHalfM;

                    if (calculatedValue.HasValue)
                    {
                        float sample = (float)calculatedValue.Value;
                        buffer.Add(new PointF(index, sample));

                        yAxisHighWatermark = Math.Max(yAxisHighWatermark, sample);
                        yAxisLowWatermark = Math.Min(yAxisLowWatermark, sample);
                    }
                }
            }
        }

        // At most Teoae peaks are taken, and never more than PeakIndex holds.
        if (testInfo.PeakIndex?.Any() ?? false)
        {
            int count = Math.Min(testInfo.Teoae.GetValueOrDefault(), testInfo.PeakIndex.Length);
            for (int i = 0; i < count; ++i)
            {
                // Raw index 40 maps to buffer slot 1 because of the origin point. Indices outside
                // the buffer are dropped.
                int peakIndex = testInfo.PeakIndex[i] - step + 1;
                if (peakIndex >= 0 && peakIndex < buffer.Count)
                {
                    peaks.Add(buffer[peakIndex]);
                }
            }
        }

        YAxisHighWatermark = yAxisHighWatermark;
        YAxisLowWatermark = yAxisLowWatermark;
        // Whole collections are swapped in, so bound views see one replacement instead of a change
        // for each point.
        TeoaeBuffer = buffer;
        TeoaePeaks = peaks;
    }
}
