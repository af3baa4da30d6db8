/*
 * Turns a DPOAE diagnostic test record into chart data for the screening viewer. Initialize clears
 * the previous result and checks that every per-point array has exactly NumberOfPoints entries. It
 * then keeps the points whose frequency is in a fixed list and whose nominal level matches the
 * first point's. Each kept point yields a DP, a noise and a summary entry at an x slot given by
 * the frequency's list index, and adds to an average noise value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels;
using QuareVel.TestViewer.Dpoae.Screening.Wpf.Model;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.TestViewer.Dpoae.Screening.Wpf.ViewModel;

public class DpoaeScreeningTestViewerViewModel : TestViewerViewModel
{
    public new IProvideTestDetailResultTextService? TestDetailResultTextProviderService
    {
        get => GetProperty(() => TestDetailResultTextProviderService);
        set => SetProperty( () => TestDetailResultTextProviderService, value);
    }

    /// <summary>
    /// Picks the result text service by the tracking system configuration id, or by the factory
    /// default signature when the id is null; the y-axis labels stay fixed at -30, 0 and 30.
    /// </summary>
    public DpoaeScreeningTestViewerViewModel( ITypeResolverService typeResolverService, ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService ) : base( typeResolverService )
    {
        var id = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;
        TestDetailResultTextProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideTestDetailResultTextService>( id );
        DpoaeBuffer = [];
        NoiseBuffer = [];
        TestResultImageBuffer = [];
        CustomYLabels =
        [
            new Tuple<float, string>( -30, "-30" ),
            new Tuple<float, string>( 0, "0" ),
            new Tuple<float, string>( 30, "30" )
        ];
    }

    #region TestResultImageBuffer

    public ObservableCollection<DpoaePoint> TestResultImageBuffer
    {
        get => GetProperty(() => TestResultImageBuffer);
        private set => SetProperty(() => TestResultImageBuffer, value);
    }

    #endregion

    #region DpoaeBuffer

    public ObservableCollection<DpoaePoint> DpoaeBuffer
    {
        get => GetProperty(() => DpoaeBuffer);
        private set => SetProperty(() => DpoaeBuffer, value);
    }

    #endregion

    #region NoiseBuffer

    public ObservableCollection<DpoaePoint> NoiseBuffer
    {
        get => GetProperty(() => NoiseBuffer);
        private set => SetProperty(() => NoiseBuffer, value);
    }

    #endregion

    #region Noise

    public double? Noise
    {
        get => GetProperty(() => Noise);
        set => SetProperty(() => Noise, value);
    }

    #endregion

    #region L2

    public int? L2
    {
        get => GetProperty(() => L2);
        set => SetProperty(() => L2, value);
    }

    #endregion

    #region CustomXLabels

    public IEnumerable<Tuple<float, string>> CustomXLabels
    {
        get => GetProperty(() => CustomXLabels);
        set => SetProperty(() => CustomXLabels, value);
    }

    #endregion

    #region CustomYLabels

    public IEnumerable<Tuple<float, string>> CustomYLabels
    {
        get => GetProperty(() => CustomYLabels);
        set => SetProperty(() => CustomYLabels, value);
    }

    #endregion

    /// <summary>
    /// Resets state before any checks, so a test of another type or with inconsistent arrays leaves
    /// empty buffers, Noise 0 and L2 null.
    /// </summary>
    public override void Initialize( object? parameter )
    {
        base.Initialize( parameter );

        DpoaeBuffer?.Clear();
        NoiseBuffer?.Clear();
        TestResultImageBuffer?.Clear();
        Noise = 0;
        L2 = null;

        if ( TestEntity is not DpoaeDiagnosticTestInformation dpoaeScreeningTestInformation ) { return; }
        // The loop indexes every array with the same i, so each must have exactly NumberOfPoints
        // entries; a null array gives a null length, which fails the comparison and returns here.
        if ( dpoaeScreeningTestInformation.NumberOfPoints is not > 0 ||
             dpoaeScreeningTestInformation.FrameCounterElements?.Length != dpoaeScreeningTestInformation.NumberOfPoints ||
             dpoaeScreeningTestInformation.DpoaeElements?.Length != dpoaeScreeningTestInformation.NumberOfPoints ||
             dpoaeScreeningTestInformation.NoiseElements?.Length != dpoaeScreeningTestInformation.NumberOfPoints ||
             dpoaeScreeningTestInformation.Frequency2NominalLevelElements?.Length != dpoaeScreeningTestInformation.NumberOfPoints ||
             dpoaeScreeningTestInformation.Frequency2Elements?.Length != dpoaeScreeningTestInformation.NumberOfPoints ||
             dpoaeScreeningTestInformation.SingleResultElements?.Length != dpoaeScreeningTestInformation.NumberOfPoints )
        {
            return;
        }

        // Places DP points just right and noise points just left of each frequency slot, e.g. slot
        // 2 draws DP at 2.05 and noise at 1.95.
        const float yOffset = 0.05f;
        const float baseline = -44.5f;
        const int frameCounterDivider = 11;
        var xLabels = new List<Tuple<float, string>>();
        var dpoaePoints = new ObservableCollection<DpoaePoint>();
        var noisePoints = new ObservableCollection<DpoaePoint>();
        var testResultSummaries = new ObservableCollection<DpoaePoint>();
        double? noise = 0;
        List<int> supportedFrequencies = [ 1000, 1500, 2000, 3000, 4000, 5000, 6000, 8000 ];
        // Points at any nominal level other than the first point's are skipped below.
        var l2 = dpoaeScreeningTestInformation.Frequency2NominalLevelElements?[ 0 ];

        for ( var i = 0; i < dpoaeScreeningTestInformation.NumberOfPoints; i++ )
        {
            if ( dpoaeScreeningTestInformation.Frequency2Elements?[ i ] is not null )
            {
              // IndexOf gives -1 for a frequency not in the list, which skips the point; otherwise
              // the index is the x slot, e.g. 3000 Hz gives 3.
              if ( supportedFrequencies.IndexOf( dpoaeScreeningTestInformation.Frequency2Elements![ i ] ) is var xValue and not ( < 0 ) &&
                   dpoaeScreeningTestInformation.Frequency2NominalLevelElements?[ i ] == l2 )
                {
                    var y = dpoaeScreeningTestInformation.FrameCounterElements![ i ] / frameCounterDivider;
                    // Subtracts half of the dB value, i.e. 10·log10(y), before summing; y = 10
                    // subtracts 10, while y at or below 0.00001 maps to -100 and adds 50.
                    noise += dpoaeScreeningTestInformation.NoiseElements![ i ] - ComputeDbValue( y ) * 0.5;
                    dpoaePoints.Add( new DpoaePoint( dpoaeScreeningTestInformation.SingleResultElements![ i ], dpoaeScreeningTestInformation.DpoaeElements![ i ], dpoaeScreeningTestInformation.NoiseElements[ i ], dpoaeScreeningTestInformation.Frequency2Elements[ i ], xValue + yOffset, (float)dpoaeScreeningTestInformation.DpoaeElements[ i ] + baseline, baseline ) );
                    noisePoints.Add( new DpoaePoint( dpoaeScreeningTestInformation.SingleResultElements![ i ], dpoaeScreeningTestInformation.DpoaeElements[ i ], dpoaeScreeningTestInformation.NoiseElements[ i ], dpoaeScreeningTestInformation.Frequency2Elements[ i ], xValue - yOffset, (float)dpoaeScreeningTestInformation.NoiseElements[ i ] + baseline, baseline: baseline ) );
                    // The summary point sits on the slot at the higher of the two levels, e.g. DP
                    // 12 and noise 5 give y = 12 + -44.5 = -32.5.
                    testResultSummaries.Add( new DpoaePoint( dpoaeScreeningTestInformation.SingleResultElements![ i ], dpoaeScreeningTestInformation.DpoaeElements[ i ], dpoaeScreeningTestInformation.NoiseElements[ i ], dpoaeScreeningTestInformation.Frequency2Elements[ i ], xValue, Math.Max( (float)dpoaeScreeningTestInformation.DpoaeElements[ i ], (float)dpoaeScreeningTestInformation.NoiseElements[ i ] ) + baseline, baseline: baseline ) );
                }
            }
        }

        // Labels every supported frequency whether measured or not, e.g. index 1 reads 1.5 kHz,
        // with the current culture's decimal separator.
        for ( var i = 0; i < supportedFrequencies.Count; i++ ) { xLabels.Add( new Tuple<float, string>( i, $"{supportedFrequencies[ i ] / 1000f} kHz" ) ); }
        // The check above keeps NumberOfPoints above zero; points dropped by the frequency or
        // level filters still count in this divisor.
        Noise = noise / dpoaeScreeningTestInformation.NumberOfPoints!.Value;
        L2 = dpoaeScreeningTestInformation.Frequency2NominalLevelElements?.FirstOrDefault();
        DpoaeBuffer = dpoaePoints;
        NoiseBuffer = noisePoints;
        TestResultImageBuffer = testResultSummaries;
        CustomXLabels = xLabels;
    }

    /// <summary>
    /// Converts a ratio to decibels as 20·log10(f), e.g. f = 100 gives 40, and returns -100 at or
    /// below 0.00001, where the logarithm falls toward negative infinity or is undefined.
    /// </summary>
    private float ComputeDbValue( float f )
    {
        return f > 0.00001 ? (float)(20 * Math.Log10( f )) : -100;
    }
}
