using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.AudiologyTestManagement.Model;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuareVel.Reports.MainReports.PatientImmittanceReport;

/// <summary>
/// Class that represents the object for binding
/// the view model to the controls in the GUI
/// </summary>
public class ImmittanceReportUiData
{
	/// <summary>
	/// Gets or sets the right ear tymp test detail.
	/// </summary>
    /// <value>
    /// The right ear tymp test detail.
    /// </value>
	[DisplayName("Last Right Ear Tymp Details")]
    public TympTestInformation RightEarTympTestInformation { get; set; }

    /// <summary>
    /// Gets or sets the right ear tymp test information header text.
    /// </summary>
    /// <value>
    /// The right ear tymp test information header text.
    /// </value>
	[DisplayName("Last Right Ear Information")]
	public string RightEarTympTestInformationHeaderText { get; set; }

	/// <summary>
	/// Gets or sets the left ear tymp test detail.
	/// </summary>
    /// <value>
    /// The left ear tymp test detail.
    /// </value>
	[DisplayName("Last Left Ear Tymp Details")]
    public TympTestInformation LeftEarTympTestInformation { get; set; }

    /// <summary>
    /// Gets or sets the left ear tymp test information header text.
    /// </summary>
    /// <value>
    /// The left ear tymp test information header text.
    /// </value>
	[DisplayName("Last Left Ear Information")]
	public string LeftEarTympTestInformationHeaderText { get; set; }

	/// <summary>
	/// Gets or sets the right ear reflex test detail.
	/// </summary>
	/// <value>
	/// The right ear reflex test detail.
	/// </value>
	public ReflexTestInformation RightEarReflexTestInformation { get; set; }

	/// <summary>
	/// Gets or sets the left ear reflex test detail.
	/// </summary>
	/// <value>
	/// The left ear reflex test detail.
	/// </value>
	public ReflexTestInformation LeftEarReflexTestInformation { get; set; }

	/// <summary>
	/// Gets or sets the right ear DPOAE diagnostic test detail.
	/// </summary>
	/// <value>
	/// The right ear DPOAE diagnostic test detail.
	/// </value>
	public DpoaeThresholdTestInformation RightEarDpoaeDiagnosticTestDetail { get; set; }

	/// <summary>
	/// Gets or sets the left ear DPOAE diagnostic test detail.
	/// </summary>
	/// <value>
	/// The left ear DPOAE diagnostic test detail.
	/// </value>
	public DpoaeThresholdTestInformation LeftEarDpoaeDiagnosticTestDetail { get; set; }

	/// <summary>
	/// Gets or sets tests that are no in the first class test properties
	/// </summary>
	public Dictionary<AudiologyTestInformation, QuareVel.JALROVEX.Model.AudiologyTestInformation.IJalrovexTestInformation> OtherTests { get; set; }
}
