/*
 * Chooses the data template for the ALGO viewer by checking which test type the leading entity and
 * both ear entities hold.
 */
using System.Windows;
using System.Windows.Controls;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.TestViewer.Algo.Wpf.ViewModel;

namespace QuareVel.TestViewer.Algo.Wpf.Selectors;

public class AlgoTestViewerContentSelector : DataTemplateSelector
{
	#region Properties

	public DataTemplate Algo7ITemplate { get; set; }

	public DataTemplate Algo3ITemplate { get; set; }

	#endregion

	#region Public Methods

	public override DataTemplate? SelectTemplate(object? item, DependencyObject container)
	{
		if(item is not AlgoTestViewerViewModel viewerViewModel)
		{
			return null;
		}

		// All three must agree on one type, and a missing ear is allowed. A leading AlgoAbr test
		// with a 3I ear, or a null leading entity, matches neither branch and yields no template.
		if(viewerViewModel.LeadingTestEntity is AlgoAbrTestInformation
		   && (viewerViewModel.LeftEarTestEntity is AlgoAbrTestInformation or null)
		   && (viewerViewModel.RightEarTestEntity is AlgoAbrTestInformation or null))
		{
			return Algo7ITemplate;
		}
		if(viewerViewModel.LeadingTestEntity is Algo3IAbrTestInformation
		   && (viewerViewModel.LeftEarTestEntity is Algo3IAbrTestInformation or null)
		   && (viewerViewModel.RightEarTestEntity is Algo3IAbrTestInformation or null))
		{
			return Algo3ITemplate;
		}

		return null;
	}

	#endregion
}
