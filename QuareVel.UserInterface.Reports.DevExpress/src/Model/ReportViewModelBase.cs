/*
 * Holds a report parameter set that is set by running a command. The command is created on first
 * access, can run only when its argument is a ReportParameterSet, and on running stores that
 * argument in ReportParameterSet. Derived classes may override the check and the loading step.
 */
using QuareVel.UserInterface.Gui;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using System.Windows.Input;

namespace QuareVel.UserInterface.Reports.DevExpress.Model;

/// <summary>
/// The base implementation for the report viewer resources ViewModel.
/// </summary>
public abstract class ReportViewModelBase : ObservableEntity
{
	#region Fields

	private ICommand _loadReportParametersCommand;

	#endregion

	#region LoadReportParameters(..)

	public virtual ICommand LoadReportParametersCommand => _loadReportParametersCommand ??= new RelayCommand(LoadReportParameters, IsLoadReportParametersAvailable);

	protected virtual bool IsLoadReportParametersAvailable(object obj)
	{
		return obj is ReportParameterSet;
	}

	protected virtual void LoadReportParameters(object obj)
	{
		// Any argument that is not a ReportParameterSet, null included, sets the property to null.
		ReportParameterSet = obj as ReportParameterSet;
	}

	#endregion

	#region Properties

	public virtual ReportParameterSet ReportParameterSet { get; protected set; }

	#endregion
}
