/*
 * View model that turns a ReportParameterSet into the patient demographics data the sub-report
 * binds to. Initialize forwards the parameter to LoadData, which decides whether the form prints
 * blank. If it does not, LoadData loads the report and QR/barcode configuration, converts the
 * patient and up to three contacts with the injected converters, and publishes a one-element list
 * through PatientData. State set by one Initialize call stays until a later call overwrites it,
 * and UseCondensed must already be set when Initialize runs to affect the patient's name.
 */
using System;
using QuareVel.ScreeningReports.ReportDto;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using QuareVel.PatientManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.ScreeningReports.Services.Converters;
using QuareVel.SystemConfigurationManagement.Model;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;
using QuareVel.Dto.PatientManagement;
using QuareVel.CommentManagement.Model;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics
{
    public class PatientDemographicsSubReportViewModel : ObservableEntity, IViewModel
    {
        private readonly IDetectPatientTypeService _patientTypeDetectionService;
        private readonly ILoadConfigurationService<PatientManagementQrBarCodeConfiguration> _loadPatientManagementQrBarCodeConfiguration;
        private readonly ILoadConfigurationService<ReportConfiguration> _loadReportConfigurationService;
        private readonly ReportPatientDataConverterService _reportPatientDataConverterService;
        private readonly ReportContactInformationConverterService _reportContactInformationConverterService;
        
        /// <summary>
        /// Backing field for PatientData; it is set to null by a blank-form load.
        /// </summary>
        private IEnumerable<PatientAndTestReportData> _patientData;

        public bool ShowBlankFormFields { get; set; }

        public bool UseCondensed { get; set; }
        
        public bool QrCodeEnable { get; set; }

        public bool BarCodeEnable { get; set; }

        public BarCodeFormat BarCodeFormat { get; set; }

        /// <summary>
        /// The setter compares with Equals, which for the List built in LoadData is reference
        /// equality. Assigning a new list therefore always raises PropertyChanged, while assigning
        /// null twice raises it only once.
        /// </summary>
        public IEnumerable<PatientAndTestReportData> PatientData
        {
            get => _patientData;
            set
            {
                if (Equals(value, _patientData)) return;
                _patientData = value;
                OnPropertyChanged();
            }
        }

        public PatientDemographicsSubReportViewModel(
            IDetectPatientTypeService patientTypeDetectionService,
            ILoadConfigurationService<PatientManagementQrBarCodeConfiguration> loadPatientManagementQrBarCodeConfiguration, 
            ILoadConfigurationService<ReportConfiguration> loadReportConfigurationService,
            ReportPatientDataConverterService reportPatientDataConverterService,
            ReportContactInformationConverterService reportContactInformationConverterService)
        {
            _patientTypeDetectionService = patientTypeDetectionService ?? throw new ArgumentNullException(nameof(patientTypeDetectionService));
            _loadPatientManagementQrBarCodeConfiguration = loadPatientManagementQrBarCodeConfiguration ?? throw new ArgumentNullException(nameof(loadPatientManagementQrBarCodeConfiguration));
            _loadReportConfigurationService = loadReportConfigurationService ?? throw new ArgumentNullException(nameof(loadReportConfigurationService));
            _reportPatientDataConverterService = reportPatientDataConverterService ?? throw new ArgumentNullException(nameof(reportPatientDataConverterService));
            _reportContactInformationConverterService = reportContactInformationConverterService ?? throw new ArgumentNullException(nameof(reportContactInformationConverterService));
        }
        
        public void Initialize(object parameter)
        {
            LoadData(parameter);
        }

        private void LoadData(object obj)
        {
            // Any parameter that is not a ReportParameterSet is ignored, leaving every property as
            // it was.
            if (!(obj is ReportParameterSet parameterSet))
            {
                return;
            }
   
            // The patient entry is read as object and then cast to a nullable tuple of the patient
            // DTO and its comment collections. A value of any other type becomes null and so leads
            // to the blank form.
            var hasPatientParameter = parameterSet.TryGetComplexValue<object>(Signatures.ReportParameterPatients, out var parameter);
            var patientInformation = parameter as (DtoPatientInformation dtoPatientInformation, (IEnumerable<FreeTextComment> comments, IEnumerable<PredefinedCommentAssociation> commentAssociations))?;
            
            // The hide flag comes straight from the set; when it is true it forces the blank form
            // even for a known, named patient.
            parameterSet.TryGetSimpleValue<bool>(Signatures.ReportParameterHidePatientDemographics, out var hidePatientDemographicsParameter);
            
            // If we have no patient or the patient is anonymous or the patient is temporary then we need to show the blank form fields.
            ShowBlankFormFields = !hasPatientParameter ||
                                  patientInformation?.dtoPatientInformation is not { } dtoPatientInformation ||
                                  (dtoPatientInformation.Patient != null && _patientTypeDetectionService.IsAnonymousPatient(dtoPatientInformation.Patient)) ||
                                  (dtoPatientInformation.Patient is { } patient && _patientTypeDetectionService.IsSessionPatient(patient, dtoPatientInformation.PatientContact)) ||
                                  hidePatientDemographicsParameter;

            // The tests above run in order: dtoPatientInformation is bound only once the second
            // test fails, so the anonymous and session-patient checks see a present DTO and skip a
            // null Patient. On the blank path PatientData becomes null, and the QR and barcode
            // properties keep their earlier values.
            if (ShowBlankFormFields)
            {
                PatientData = null;
            }
            else
            {
                if (patientInformation?.dtoPatientInformation is not {} patientData) return;

                // Both configurations are loaded again on every non-blank load, so changes to
                // DisplayQrcode, DisplayBarcode or BarCodeFormat take effect on the next
                // Initialize.
                var reportConfigurationReportConfiguration = _loadReportConfigurationService.Load();
                var patientManagementQrBarCodeConfiguration = _loadPatientManagementQrBarCodeConfiguration.Load();

                QrCodeEnable = reportConfigurationReportConfiguration.DisplayQrcode;
                BarCodeEnable = reportConfigurationReportConfiguration.DisplayBarcode;
                BarCodeFormat = patientManagementQrBarCodeConfiguration.BarCodeFormat;

                var source = new List<PatientAndTestReportData>();

                var reportData = new PatientAndTestReportData();

                if (patientData.Patient != null)
                {
                    reportData.Patient = _reportPatientDataConverterService.Convert(patientData.Patient);

                    // For every format except InternationalParentChild the barcode carries the
                    // plain patient record number. For InternationalParentChild,
                    // BarCodePatientRecordNumber keeps whatever the converter set.
                    if (BarCodeFormat != BarCodeFormat.InternationalParentChild)
                    {
                        reportData.Patient.BarCodePatientRecordNumber = reportData.Patient.PatientRecordNumber;
                    }
                }

                if (patientData.PatientContact != null)
                {
                    // UseCondensed is passed as fullNameWithDoB, so the patient's FullName
                    // includes the date of birth when it is true. Mother and caregiver below
                    // always get the plain full name.
                    reportData.PatientContactInformation = _reportContactInformationConverterService.Convert(patientData.PatientContact, UseCondensed);
                }

                if (patientData.MotherContact != null)
                {
                    reportData.MotherContactInformation = _reportContactInformationConverterService.Convert(patientData.MotherContact);
                }

                if (patientData.CaregiverContact != null)
                {
                    reportData.CaregiverContactInformation = _reportContactInformationConverterService.Convert(patientData.CaregiverContact);
                }
         
                // The list holds a single PatientAndTestReportData; a null Patient or contact
                // leaves the matching property unset.
                source.Add(reportData);

                PatientData = source;
            }                      
        }
    }
}
