/*
 * Produces the QR code text for a patient's demographics from a report parameter set. Initialize
 * accepts any object, but only a ReportParameterSet is processed. Processing stops when the
 * hide-demographics flag is true or no patient entry can be read. Otherwise the patient is
 * reloaded by Id so current stored data is preferred, and the patient from the parameters is kept
 * if the load fails. The QR/barcode configuration and the patient are then passed to the
 * facilities service, whose result becomes QrCodeText. Every early return leaves QrCodeText at its
 * previous value.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using System.Linq;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics
{
    public class PatientDemographicsQrCodeSubReportViewModel : ObservableEntity, IViewModel
    {
        private readonly ILoadDtoPatientInformationService _loadDtoPatientInformationService;
        private readonly IProvidePatientDemographicsQrCodeFacilitiesService _patientDemographicsQrCodeFacilitiesService;
        private readonly ILoadConfigurationService<PatientManagementQrBarCodeConfiguration> _loadPatientManagementQrBarCodeConfiguration;

        /// <summary>
        /// Null until a successful LoadData run; the subreports read it right after calling
        /// Initialize.
        /// </summary>
        public string QrCodeText { get; set; }

        public PatientDemographicsQrCodeSubReportViewModel(
            ILoadDtoPatientInformationService loadDtoPatientInformationService,
            IProvidePatientDemographicsQrCodeFacilitiesService patientDemographicsQrCodeFacilitiesService,
            ILoadConfigurationService<PatientManagementQrBarCodeConfiguration> loadPatientManagementQrBarCodeConfiguration)
        {
            _loadDtoPatientInformationService = loadDtoPatientInformationService ?? throw new ArgumentNullException(nameof(loadDtoPatientInformationService));
            _patientDemographicsQrCodeFacilitiesService = patientDemographicsQrCodeFacilitiesService ?? throw new ArgumentNullException(nameof(patientDemographicsQrCodeFacilitiesService));
            _loadPatientManagementQrBarCodeConfiguration = loadPatientManagementQrBarCodeConfiguration ?? throw new ArgumentNullException(nameof(loadPatientManagementQrBarCodeConfiguration));
        }

        public void Initialize(object parameter)
        {
            LoadData(parameter);
        }

        private void LoadData(object obj)
        {
            // Any other type, including null, returns without touching QrCodeText.
            if (!(obj is ReportParameterSet parameters))
            {
                return;
            }

            // Only a true out value stops processing, and the success result of the lookup is
            // ignored.
            parameters.TryGetSimpleValue<bool>(Signatures.ReportParameterHidePatientDemographics, out var hideDemographicData);

            if (hideDemographicData)
            {
                return;
            }

            // The entry is read as object and then cast with `as` to a nullable tuple of patient
            // information and comments; a value of any other type yields null here.
            var patientFound = parameters.TryGetComplexValue<object>(Signatures.ReportParameterPatients, out var patientsAndCommentsValue);

            var patientsAndComments = patientsAndCommentsValue as (QuareVel.Dto.PatientManagement.DtoPatientInformation dtoPatientInformation, (System.Collections.Generic.IEnumerable<QuareVel.CommentManagement.Model.FreeTextComment> freeTextComments, System.Collections.Generic.IEnumerable<QuareVel.CommentManagement.Model.PredefinedCommentAssociation> predefinedCommentAssociations) comments)?;

            var patient = patientsAndComments?.dtoPatientInformation;

            // Both a failed lookup and a missing patient in the tuple end processing, so the
            // reload below always has a patient Id.
            if ((!patientFound) || (patient == null))
            {
                return;
            }

            // Load the patient information 
            var loadResult = _loadDtoPatientInformationService.LoadByIds(new[] { patient.Patient.Id });

            // On success the first loaded entity replaces the passed patient, even when that
            // entity is null because the result is empty; on failure the passed patient is kept.
            if (loadResult.IsOperationSuccessful)
            {
                patient = loadResult.Entities.FirstOrDefault();
            }

            // Still nothing => we are lost
            if (patient == null)
            {
                return;
            }

            // The configuration is loaded on every call, so each print uses the current QR/barcode
            // settings.
            var patientManagementQrBarCodeConfiguration = _loadPatientManagementQrBarCodeConfiguration.Load();

            // QR-Code format with Hospitals
            QrCodeText = _patientDemographicsQrCodeFacilitiesService.GetPatientDemographicsQrCodeText(patientManagementQrBarCodeConfiguration, patient);
        }
    }
}
