/*
 * View model behind the ALGO viewer. On Initialize it loads the viewer settings, decides whether
 * the ABR histogram is shown for the current mode, builds one point series per ear, and takes the
 * worst ambient and myogenic noise across both ears. Each property raises a change notice only
 * when its value changes. The point series compare by reference, so assigning a new list always
 * notifies.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.TestViewer.Common.Wpf.TestViewers.ViewModels;
using QuareVel.TestViewer.Contracts.Model;

namespace QuareVel.TestViewer.Algo.Wpf.ViewModel;

public class AlgoTestViewerViewModel : BinauralTestDetailTestViewerViewModel
{
	#region Fields

	private readonly ILoadConfigurationService<AlgoAbrWpfTestViewerConfiguration> _loadTestViewerConfigurationService;
	private bool _isHistogramVisible;
	private uint? _worstAmbientNoise;
	private uint? _worstMyogenicNoise;
	private int _xMax;
	private IEnumerable<PointF> _abrBufferLeftEar;
	private IEnumerable<PointF> _abrBufferRightEar;

	#endregion

	#region Constructors

	public AlgoTestViewerViewModel([NotNull] ITypeResolverService typeResolverService, [NotNull] ILoadConfigurationService<AlgoAbrWpfTestViewerConfiguration> loadTestViewerConfigurationService) : base(typeResolverService)
	{
		_loadTestViewerConfigurationService = loadTestViewerConfigurationService ?? throw new ArgumentNullException(nameof(loadTestViewerConfigurationService));
	}

	#endregion

	#region Public Properties

	public bool IsHistogramVisible
	{
		get => _isHistogramVisible;
		set
		{
			if(value == _isHistogramVisible)
			{
				return;
			}

			_isHistogramVisible = value;
			OnPropertyChanged(nameof(IsHistogramVisible));
		}
	}

	public uint? WorstAmbientNoise
	{
		get => _worstAmbientNoise;
		set
		{
			if(value == _worstAmbientNoise)
			{
				return;
			}

			_worstAmbientNoise = value;
			OnPropertyChanged(nameof(WorstAmbientNoise));
		}
	}

	public uint? WorstMyogenicNoise
	{
		get => _worstMyogenicNoise;
		set
		{
			if(value == _worstMyogenicNoise)
			{
				return;
			}

			_worstMyogenicNoise = value;
			OnPropertyChanged(nameof(WorstMyogenicNoise));
		}
	}

	public int Xmax
	{
		get => _xMax;
		set
		{
			if(value == _xMax)
			{
				return;
			}

			_xMax = value;
			OnPropertyChanged(nameof(Xmax));
		}
	}

	public IEnumerable<PointF> AbrBufferLeftEar
	{
		get => _abrBufferLeftEar;
		set
		{
			if(value == _abrBufferLeftEar)
			{
				return;
			}

			_abrBufferLeftEar = value;
			OnPropertyChanged(nameof(AbrBufferLeftEar));
		}
	}

	public IEnumerable<PointF> AbrBufferRightEar
	{
		get => _abrBufferRightEar;
		set
		{
			if(value == _abrBufferRightEar)
			{
				return;
			}

			_abrBufferRightEar = value;
			OnPropertyChanged(nameof(AbrBufferRightEar));
		}
	}

	#endregion

	#region Public Methods

	public override void Initialize(object parameter)
	{
		var testViewerConfiguration = _loadTestViewerConfigurationService.Load();
		
		// The histogram's x axis spans a fixed 25 units. Xmax must be set before the point series
		// are built, because GetAbrHistogramChartData scales x by it.
		var xMax = 25;

		Xmax = xMax;

		base.Initialize(parameter);

		// The histogram is shown only when the mode matches its setting. A null context, or any
		// other mode, hides it.
		IsHistogramVisible = (TestViewerContext?.TestViewerMode == TestViewerMode.Execution && testViewerConfiguration.ShowAbrHistogram) ||
		                     (TestViewerContext?.TestViewerMode == TestViewerMode.Report && testViewerConfiguration.ShowAbrHistogramOnReport);

		if(IsHistogramVisible)
		{
			// An ear that holds another test type, or a missing ear, gives an empty point list.
			AbrBufferLeftEar = GetAbrHistogramChartData((LeftEarTestEntity as AlgoAbrTestInformation)?.AbrCurveData, (LeftEarTestEntity as AlgoAbrTestInformation)?.Sweeps);
			AbrBufferRightEar = GetAbrHistogramChartData((RightEarTestEntity as AlgoAbrTestInformation)?.AbrCurveData, (RightEarTestEntity as AlgoAbrTestInformation)?.Sweeps);
		}
		else
		{
			// Hidden histograms still get new empty series, so bindings do not keep points from an
			// earlier Initialize.
			AbrBufferLeftEar = new ObservableCollection<PointF>();
			AbrBufferRightEar = new ObservableCollection<PointF>();
		}

		// An ear that is missing or holds another test type counts as 0. For example, right 12
		// with no left ear gives 12.
		WorstAmbientNoise = Math.Max((RightEarTestEntity as AlgoAbrTestInformation)?.AmbientNoisePercent ?? 0, (LeftEarTestEntity as AlgoAbrTestInformation)?.AmbientNoisePercent ?? 0);
		WorstMyogenicNoise = Math.Max((RightEarTestEntity as AlgoAbrTestInformation)?.MyogenicNoisePercent ?? 0, (LeftEarTestEntity as AlgoAbrTestInformation)?.MyogenicNoisePercent ?? 0);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Centres each sample on the curve's mean and divides it by the square root of the sweep
	/// count, so sample 120 with mean 100 and 400 sweeps gives y = 1. The index is spread over the
	/// Xmax range: 50 samples with Xmax 25 give resolution 2, so sample 10 sits at x = 5. Null or
	/// empty data, or null or zero sweeps, give an empty list.
	/// </summary>
	private IEnumerable<PointF> GetAbrHistogramChartData(ushort[] abrCurveData, uint? sweeps)
	{
		var abrBufferPoints = new List<PointF>();

		if(abrCurveData is not null && sweeps is not null && abrCurveData.Length > 0 && sweeps > 0)
		{
			var average = (float)abrCurveData.Average(arg => arg);
			var xMax = Xmax;
			var resolution = abrCurveData.Length/(float)xMax;

			for(var i = 0; i < abrCurveData.Length; i++)
			{
				var y = (abrCurveData[i] - average)/Math.Sqrt((float)sweeps.Value);
				abrBufferPoints.Add(new PointF((float)i/resolution, (float)y));
			}
		}

		return abrBufferPoints;
	}

	#endregion
}
