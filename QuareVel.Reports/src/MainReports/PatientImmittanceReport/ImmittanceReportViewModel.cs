/*
 * Picks the latest tymp, reflex and DPOAE diagnostic test for each ear from the test dictionary in
 * a report parameter set, and publishes them as one ImmittanceReportUiData object. Initialize
 * passes its argument to LoadData, which asks the latest-test selection service once per test kind
 * and ear and records the Id of each test it keeps. Every dictionary entry whose Id was not kept
 * goes into OtherTests. The finished object is assigned through the ImmittanceReportUiData setter,
 * which raises the change notification.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.PatientManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using TestObject = QuareVel.AudiologyTestManagement.Model.Enums.TestObject;

namespace QuareVel.Reports.MainReports.PatientImmittanceReport;

public class ImmittanceReportViewModel : ObservableEntity, IViewModel
{
    /// <summary>
	/// Creates new ImmittanceReportViewModel
	/// </summary>
	/// <param name="latestTestSelectionService"></param>
	public ImmittanceReportViewModel(ISelectLatestTestInformationService latestTestSelectionService)
	{
		// Checked here, so LoadData can call the service without checking it again.
		if (latestTestSelectionService == null)
		{
			throw new ArgumentNullException(nameof(latestTestSelectionService));
		}

		_latestTestSelectionService = latestTestSelectionService;
	}

    /// <inheritdoc />
    public void Initialize(object parameter)
    {
        // Any argument that is not a ReportParameterSet leaves the current data unchanged and
        // raises no notification.
        LoadData(parameter);
    }

	private readonly ISelectLatestTestInformationService _latestTestSelectionService;

    /// <summary>
    /// Gets the immittance report data of the patient.
    /// </summary>
    public ImmittanceReportUiData ImmittanceReportUiData
    {
        get => _immittanceReportUiData;
        private set
        {
            // ImmittanceReportUiData does not override Equals, so this compares references;
            // LoadData always builds a new instance, so each completed load notifies.
            if (Equals(value, _immittanceReportUiData)) return;
            _immittanceReportUiData = value;
            OnPropertyChanged();
        }
    }

    private ImmittanceReportUiData _immittanceReportUiData;

    private void LoadData(object obj)
    {
        if (obj is not ReportParameterSet reportParameterSet)
        {
            return;
        }

        // Every selected test, keyed by its test information; it feeds both the latest-test
        // queries and the OtherTests filter.
        reportParameterSet.TryGetComplexValue(Signatures.ReportParameterSelectedAudiologyTestDictionary, out Dictionary<AudiologyTestInformation,
            QuareVel.JALROVEX.Model.AudiologyTestInformation.IJalrovexTestInformation> testInformationDictionary);

		reportParameterSet.TryGetComplexValue(Signatures.ReportParameterPatient, out Patient patient);

		ImmittanceReportUiData immittanceReportUiData = new ImmittanceReportUiData();

		// Ids of the tests placed in the fixed per-ear properties, which keeps them out of
		// OtherTests.
		HashSet<Guid> firstClassTests = new HashSet<Guid>();

		// The same record identifier list is passed to both tymp queries.
		List<FlashDataRecordIdentifier> rightEarIdentifierList = new List<FlashDataRecordIdentifier>
		{
			FlashDataRecordIdentifier.TympRecord
		};

		// A true result with a null detail still takes the else branch, so the header text always
		// holds at least the ear label.
		if (_latestTestSelectionService.TryGetLatestTestDetailInformation(
			testInformationDictionary, Signatures.TestTymp, TestObject.RightEar, out TympTestInformation tympRightEarDetail, rightEarIdentifierList) && tympRightEarDetail != null)
		{
			immittanceReportUiData.RightEarTympTestInformation = tympRightEarDetail;
			// The right header puts the ear label before the timestamp, while the left header
			// below puts the timestamp first; 'g' formats it as short date and short time in the
			// current culture.
			immittanceReportUiData.RightEarTympTestInformationHeaderText = $@"{ModelResources.QuareVel__AudiologyTestManagement__Model__TestObject__RightEar} {tympRightEarDetail.TestTimeStamp:g}";
			firstClassTests.Add(tympRightEarDetail.Id);
		}
		else
		{
			immittanceReportUiData.RightEarTympTestInformationHeaderText = ModelResources.QuareVel__AudiologyTestManagement__Model__TestObject__RightEar;
		}

		if (_latestTestSelectionService.TryGetLatestTestDetailInformation(
            testInformationDictionary, Signatures.TestTymp, TestObject.LeftEar, out TympTestInformation tympLeftEarDetail, rightEarIdentifierList) && tympLeftEarDetail != null)
        {
            immittanceReportUiData.LeftEarTympTestInformation = tympLeftEarDetail;
            immittanceReportUiData.LeftEarTympTestInformationHeaderText = $@"{tympLeftEarDetail.TestTimeStamp:g} {ModelResources.QuareVel__AudiologyTestManagement__Model__TestObject__LeftEar}";
			firstClassTests.Add(tympLeftEarDetail.Id);
        }
        else
        {
			immittanceReportUiData.LeftEarTympTestInformationHeaderText = ModelResources.QuareVel__AudiologyTestManagement__Model__TestObject__LeftEar;
		}


		// The same list is passed to both reflex queries.
		List<FlashDataRecordIdentifier> rightEarReflexList = new List<FlashDataRecordIdentifier> { FlashDataRecordIdentifier.ReflexRecord };
		// Unlike the tymp queries, a true result assigns the detail even when it is null; only a
		// non-null detail adds an Id.
		if (_latestTestSelectionService.TryGetLatestTestDetailInformation(
            testInformationDictionary, Signatures.TestReflex, TestObject.RightEar, out ReflexTestInformation reflexRightEarDetail, rightEarReflexList))
        {
            immittanceReportUiData.RightEarReflexTestInformation = reflexRightEarDetail;

			if (reflexRightEarDetail != null)
			{
				firstClassTests.Add(reflexRightEarDetail.Id);
			}
		}

		if (_latestTestSelectionService.TryGetLatestTestDetailInformation(
            testInformationDictionary, Signatures.TestReflex, TestObject.LeftEar, out ReflexTestInformation reflexLeftEarDetail, rightEarReflexList))
        {
            immittanceReportUiData.LeftEarReflexTestInformation = reflexLeftEarDetail;
			if (reflexLeftEarDetail != null)
			{
				firstClassTests.Add(reflexLeftEarDetail.Id);
			}
		}

		// The DPOAE queries pass no record identifier list.
		if (_latestTestSelectionService.TryGetLatestTestDetailInformation(
            testInformationDictionary, Signatures.TestDpoaeDiagnostic, TestObject.RightEar, out DpoaeThresholdTestInformation dpoaeRightEarDiagnosticTestDetail) && dpoaeRightEarDiagnosticTestDetail != null)
        {
			immittanceReportUiData.RightEarDpoaeDiagnosticTestDetail = dpoaeRightEarDiagnosticTestDetail;
			firstClassTests.Add(dpoaeRightEarDiagnosticTestDetail.Id);
        }

		if (_latestTestSelectionService.TryGetLatestTestDetailInformation(
            testInformationDictionary, Signatures.TestDpoaeDiagnostic, TestObject.LeftEar, out DpoaeThresholdTestInformation dpoaeLeftEarDiagnosticTestDetail) && dpoaeLeftEarDiagnosticTestDetail != null)
        {
			immittanceReportUiData.LeftEarDpoaeDiagnosticTestDetail = dpoaeLeftEarDiagnosticTestDetail;
			firstClassTests.Add(dpoaeLeftEarDiagnosticTestDetail.Id);
        }

		// Determine other tests that are not first class tests
		immittanceReportUiData.OtherTests = testInformationDictionary.Where(atd => !firstClassTests.Contains(atd.Value.Id)).ToDictionary(atd => atd.Key, atd => atd.Value);

		// Assigned only after OtherTests is filled, so listeners see complete data. Example: with
		// right tymp tests A and B, where the service returns B, plus a left reflex test C, the
		// kept Ids are B and C, so OtherTests holds only A.
		ImmittanceReportUiData = immittanceReportUiData;
    }
}
