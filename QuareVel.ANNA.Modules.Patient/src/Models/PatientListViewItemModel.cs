/*
 * Builds one row of a patient list from a screening-overview DTO, copying and formatting its
 * fields into change-notifying properties for data binding. The constructor gets the medical
 * record number, name and summary text from injected services. It maps each ear's raw audiology
 * result for every test to a pass, refer or incomplete value, and derives one overall-refer flag
 * from those. Selection state is shared with an injected service: the row reads its starting
 * selection from it and writes every later change back, so selections are tracked by patient id
 * outside the row. A helper composes a multi-line tooltip giving the reason, optional user and
 * time of a work-list removal.
 */
using QuareVel.ANNA.Dto.PatientManagement.Results;
using QuareVel.ANNA.Modules.Patient.Resources;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using DevExpress.Mvvm;

namespace QuareVel.ANNA.Modules.Patient.Models
{
    /// <summary>
    /// Each property stores its value through the DevExpress BindableBase GetProperty/SetProperty
    /// pair, which raises PropertyChanged when a set changes the value. An unset property reads as
    /// its type's default, such as null for the nullable results.
    /// </summary>
    public class PatientListViewItemModel : BindableBase
    {
        /// <summary>
        /// Shared selection store. It must be assigned before IsSelected is set, because the
        /// IsSelected setter calls it whenever PatientId has a value.
        /// </summary>
        private readonly IProvideSelectedPatientIdsService _selectedPatientsProviderService;

        public Guid? PatientId
        {
            get => GetProperty(() => PatientId);
            set => SetProperty(() => PatientId, value);
        }

        public string PatientSummary
        {
            get => GetProperty(() => PatientSummary);
            set => SetProperty(() => PatientSummary, value);
        }

        public string MedicalRecordNumber
        {
            get => GetProperty(() => MedicalRecordNumber);
            set => SetProperty(() => MedicalRecordNumber, value);
        }

        public string PatientName
        {
            get => GetProperty(() => PatientName);
            set => SetProperty(() => PatientName, value);
        }

        public DateTime? PatientDateOfBirth
        {
            get => GetProperty(() => PatientDateOfBirth);
            set => SetProperty(() => PatientDateOfBirth, value);
        }

        public DateTime? PatientModified
        {
            get => GetProperty(() => PatientModified);
            set => SetProperty(() => PatientModified, value);
        }

        public DateTime? PatientCreated
        {
            get => GetProperty(() => PatientCreated);
            set => SetProperty(() => PatientCreated, value);
        }

        public TestResult? AbrLeftResult
        {
            get => GetProperty(() => AbrLeftResult);
            set => SetProperty(() => AbrLeftResult, value);
        }

        public TestResult? AbrRightResult
        {
            get => GetProperty(() => AbrRightResult);
            set => SetProperty(() => AbrRightResult, value);
        }

        public TestResult? TeoaeLeftResult
        {
            get => GetProperty(() => TeoaeLeftResult);
            set => SetProperty(() => TeoaeLeftResult, value);
        }

        public TestResult? TeoaeRightResult
        {
            get => GetProperty(() => TeoaeRightResult);
            set => SetProperty(() => TeoaeRightResult, value);
        }

        public TestResult? DpoaeLeftResult
        {
            get => GetProperty(() => DpoaeLeftResult);
            set => SetProperty(() => DpoaeLeftResult, value);
        }

        public TestResult? DpoaeRightResult
        {
            get => GetProperty(() => DpoaeRightResult);
            set => SetProperty(() => DpoaeRightResult, value);
        }

        public TestResult? AssrLeftResult
        {
            get => GetProperty(() => AssrLeftResult);
            set => SetProperty(() => AssrLeftResult, value);
        }

        public TestResult? AssrRightResult
        {
            get => GetProperty(() => AssrRightResult);
            set => SetProperty(() => AssrRightResult, value);
        }

        public TestResult? AepsLeftResult
        {
            get => GetProperty(() => AepsLeftResult);
            set => SetProperty(() => AepsLeftResult, value);
        }

        public TestResult? AepsRightResult
        {
            get => GetProperty(() => AepsRightResult);
            set => SetProperty(() => AepsRightResult, value);
        }

        public bool HasPatientComments
        {
            get => GetProperty(() => HasPatientComments);
            set => SetProperty(() => HasPatientComments, value);
        }

        public bool IsRisk
        {
            get => GetProperty(() => IsRisk);
            set => SetProperty(() => IsRisk, value);
        }

        /// <summary>
        /// Not filled by the constructor, so it stays null until a caller assigns it.
        /// </summary>
        public IEnumerable<PatientTestListViewItemModel> PatientTests
        {
            get => GetProperty(() => PatientTests);
            set => SetProperty(() => PatientTests, value);
        }

        public bool IsPatientComplete
        {
            get => GetProperty(() => IsPatientComplete);
            set => SetProperty(() => IsPatientComplete, value);
        }

        public bool IsOnWorkingList
        {
            get => GetProperty(() => IsOnWorkingList);
            set => SetProperty(() => IsOnWorkingList, value);
        }

        public PatientWorkListState IsOnWorkingListReason
        {
            get => GetProperty(() => IsOnWorkingListReason);
            set => SetProperty(() => IsOnWorkingListReason, value);
        }

        public bool IsOverallRefer
        {
            get => GetProperty(() => IsOverallRefer);
            set => SetProperty(() => IsOverallRefer, value);
        }

        /// <summary>
        /// Setting this updates the bound value and also mirrors it into the selection service:
        /// true adds the patient id, false removes it.
        /// </summary>
        public bool IsSelected
        {
            get => GetProperty(() => IsSelected);
            set
            {
                SetProperty(() => IsSelected, value);
                // With no patient id there is nothing to key the service by, so only the local
                // flag changes.
                if (PatientId != null)
                {
                    if (value)
                    {
                        _selectedPatientsProviderService.AddToList(PatientId.Value);
                    }
                    else
                    {
                        _selectedPatientsProviderService.RemoveFromList(PatientId.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Plain auto-property without change notification, so a view bound to it is not told when
        /// it is reassigned.
        /// </summary>
        public DateTime ScreeningInformationModified { get; set; }

        public bool HasWorkListRemovalReason
        {
            get => GetProperty(() => HasWorkListRemovalReason);
            set => SetProperty(() => HasWorkListRemovalReason, value);
        }

        public PatientWorkListState? WorkListRemovalReason
        {
            get => GetProperty(() => WorkListRemovalReason);
            set => SetProperty(() => WorkListRemovalReason, value);
        }

        public string WorkListChangeUserFirstName
        {
            get => GetProperty(() => WorkListChangeUserFirstName);
            set => SetProperty(() => WorkListChangeUserFirstName, value);
        }
        public string WorkListChangeUserLastName
        {
            get => GetProperty(() => WorkListChangeUserLastName);
            set => SetProperty(() => WorkListChangeUserLastName, value);
        }
        public DateTime? WorkListChangeTimeStamp
        {
            get => GetProperty(() => WorkListChangeTimeStamp);
            set => SetProperty(() => WorkListChangeTimeStamp, value);
        }

        public string WorkListRemovalTooltipText
        {
            get => GetProperty(() => WorkListRemovalTooltipText);
            set => SetProperty(() => WorkListRemovalTooltipText, value);
        }

        [SuppressMessage("Critical Code Smell", "S3925:\"ISerializable\" should be implemented correctly", Justification = "This class is not beeing serialized")]
        public PatientListViewItemModel(IProvideSelectedPatientIdsService selectedPatientsProviderService, 
                                        IProvideDtoPatientScreeningOverviewSummaryService dtoPatientScreeningOverviewSummaryService,
                                        IMedicalRecordNumberFormatterService medicalRecordNumberFormatterService,
                                        DtoPatientScreeningOverview dtoPatientScreeningOverview)
        {
            // Assigned first because later steps set IsSelected, whose setter uses this service.
            _selectedPatientsProviderService = selectedPatientsProviderService;
            // PatientId must be set before IsSelected below; otherwise the setter's null check
            // would skip the service call.
            PatientId = dtoPatientScreeningOverview.PatientId;
            // The formatter service decides how the stored number is displayed, and only the
            // formatted text is kept here.
            MedicalRecordNumber = medicalRecordNumberFormatterService.Format(dtoPatientScreeningOverview.MedicalRecordNumber);
            PatientName = dtoPatientScreeningOverviewSummaryService.GetPatientNameSummary(dtoPatientScreeningOverview);
            PatientSummary = dtoPatientScreeningOverviewSummaryService.GetPatientSummary(dtoPatientScreeningOverview);
            PatientDateOfBirth = dtoPatientScreeningOverview.DoB;
            PatientModified = dtoPatientScreeningOverview.PatientModified;
            PatientCreated = dtoPatientScreeningOverview.PatientCreated;
            // Missing DTO values fall back to defaults: a null IsOnWorkingList, IsPatientComplete
            // or HasComments becomes false, and a null reason becomes the enum's default value.
            IsOnWorkingList = dtoPatientScreeningOverview.IsOnWorkingList.GetValueOrDefault();
            IsOnWorkingListReason = dtoPatientScreeningOverview.IsOnWorkingListReason.GetValueOrDefault();
            IsPatientComplete = dtoPatientScreeningOverview.IsPatientComplete.GetValueOrDefault();
            // Only an explicit Yes marks the patient at risk, and any other indicator value counts
            // as no risk.
            IsRisk = dtoPatientScreeningOverview.OverallRiskIndicator == RiskIndicatorValueType.Yes;
            HasPatientComments = dtoPatientScreeningOverview.HasComments.GetValueOrDefault();
            // The starting selection comes from the service. Because this goes through the setter,
            // the current state is written straight back to the service: added if selected,
            // removed if not.
            IsSelected = _selectedPatientsProviderService.IsPatientIdSelected(dtoPatientScreeningOverview.PatientId);
            // Each test and ear is mapped separately. A result with no mapping stays null and does
            // not count toward the overall refer flag.
            AbrLeftResult = Convert(dtoPatientScreeningOverview.LeftEarAbrScreeningResult); 
            AbrRightResult = Convert(dtoPatientScreeningOverview.RightEarAbrScreeningResult);
            DpoaeLeftResult = Convert(dtoPatientScreeningOverview.LeftEarDpoaeScreeningResult);
            DpoaeRightResult = Convert(dtoPatientScreeningOverview.RightEarDpoaeScreeningResult);
            TeoaeLeftResult = Convert(dtoPatientScreeningOverview.LeftEarTeoaeScreeningResult);
            TeoaeRightResult = Convert(dtoPatientScreeningOverview.RightEarTeoaeScreeningResult);
            AssrLeftResult = Convert(dtoPatientScreeningOverview.LeftEarAssrScreeningResult);
            AssrRightResult = Convert(dtoPatientScreeningOverview.RightEarAssrScreeningResult);
            AepsLeftResult = Convert(dtoPatientScreeningOverview.LeftEarAepsScreeningResult);
            AepsRightResult = Convert(dtoPatientScreeningOverview.RightEarAepsScreeningResult);
            // True if any of the ten converted results is Refer. For example, if every result is
            // Pass except DpoaeRightResult, which came from PartRefer, the flag is true, while
            // null and Incomplete results never set it. It is computed once here, and nothing in
            // this class recomputes it if a result property changes later.
            IsOverallRefer = AbrLeftResult == TestResult.Refer
                      || AbrRightResult == TestResult.Refer
                      || DpoaeLeftResult == TestResult.Refer
                      || DpoaeRightResult == TestResult.Refer
                      || TeoaeLeftResult == TestResult.Refer
                      || TeoaeRightResult == TestResult.Refer
                      || AssrLeftResult == TestResult.Refer
                      || AssrRightResult == TestResult.Refer
                      || AepsLeftResult == TestResult.Refer
                      || AepsRightResult == TestResult.Refer;

            ScreeningInformationModified = dtoPatientScreeningOverview.ScreeningInformationModified;
        }

        /// <summary>
        /// Collapses the detailed audiology outcome into three values by folding each partial
        /// outcome into its full counterpart: PartPass gives Pass, PartRefer gives Refer, and both
        /// PartIncomplete and InconclusiveResult give Incomplete.
        /// </summary>
        private TestResult? Convert(AudiologyTestResult? audiologyTestResult)
        {
            if (audiologyTestResult != null)
            {
                switch (audiologyTestResult)
                {
                    case AudiologyTestResult.Pass:
                    case AudiologyTestResult.PartPass:
                        return TestResult.Pass;
                    case AudiologyTestResult.Refer:
                    case AudiologyTestResult.PartRefer:
                        return TestResult.Refer;
                    case AudiologyTestResult.Incomplete:
                    case AudiologyTestResult.PartIncomplete:
                        return TestResult.Incomplete;
                    case AudiologyTestResult.InconclusiveResult:
						return TestResult.Incomplete;
				}
            }
            // Reached for a null input and for any enum value not listed above, so an unrecognized
            // result shows as no result rather than failing.
            return null;
        }

        /// <summary>
        /// Produces text laid out as a header, a blank line, a reason line, an optional user line
        /// and a date line. Each label comes from the localized string resources and is followed by
        /// a colon and a space.
        /// </summary>
        private string RemovalTooltipTextBuilder(PatientWorkListState removalReason, 
                                                 string userFullName, 
                                                 DateTime timeStamp)
        {
            var result = new StringBuilder();
            var headerText = StringResources.WorkListRemovalReason_Tooltip_Header_Label;
            result.Append(headerText);
            // The two newlines leave an empty line between the header and the reason.
            result.Append(Environment.NewLine);
            result.Append(Environment.NewLine);
            var reasonText = StringResources.WorkListRemovalReason_Reason_Label;
            var reasonValueText = string.Empty;
            result.Append(reasonText);
            result.Append(": ");
            // A reason not listed below leaves reasonValueText empty, so that line shows just the
            // label and colon.
            switch (removalReason)
            {
                case PatientWorkListState.Discharged:
                    reasonValueText = StringResources.WorkListRemovalReason_Discharged;
                    break;
                case PatientWorkListState.Deceased:
                    reasonValueText = StringResources.WorkListRemovalReason_Deceased;
                    break;
                case PatientWorkListState.Refused:
                    reasonValueText = StringResources.WorkListRemovalReason_Refused;
                    break;
                case PatientWorkListState.Other:
                    reasonValueText = StringResources.WorkListRemovalReason_Other;
                    break;
                case PatientWorkListState.RemovedViaDeviceAutoRemove:
                    reasonValueText = StringResources.WorkListRemovalReason_RemovedViaDeviceAutoRemove;
                    break;
                case PatientWorkListState.RemovedViaDeviceNewPatient:
                    reasonValueText = StringResources.WorkListRemovalReason_RemovedViaDeviceNewPatient;
                    break;
                case PatientWorkListState.RemovedViaDevicePatientEdit:
                    reasonValueText = StringResources.WorkListRemovalReason_RemovedViaDevicePatientEdit;
                    break;
                case PatientWorkListState.RemovedViaDeviceSpeedScreen:
                    reasonValueText = StringResources.WorkListRemovalReason_RemovedViaDeviceSpeedScreen;
                    break;
                case PatientWorkListState.RemovedViaDeviceTodoList:
                    reasonValueText = StringResources.WorkListRemovalReason_RemovedViaDeviceTodoList;
                    break;
            }
            result.Append(reasonValueText);

            // The user line is left out entirely when the name is null or empty.
            if (!string.IsNullOrEmpty(userFullName))
            {
                result.Append(Environment.NewLine);
                var userText = StringResources.WorkListRemovalReason_By_Label;
                result.Append(userText);
                result.Append(": ");
                result.Append(userFullName);
            }

            result.Append(Environment.NewLine);
            var timeStampText = StringResources.WorkListRemovalReason_Date_Label;
            result.Append(timeStampText);
            result.Append(": ");
            // The invariant culture fixes the format as month/day/year with a 24-hour time,
            // whatever the user's regional settings.
            result.Append(timeStamp.ToString(CultureInfo.InvariantCulture));

            return result.ToString();
        }
    }
}
