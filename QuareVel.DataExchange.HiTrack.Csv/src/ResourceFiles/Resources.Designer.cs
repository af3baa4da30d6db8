namespace QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;

/// <summary>
///   A strongly-typed resource class for the messages of the tracking system's CSV exchange.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Resources
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                resourceMan = new global::System.Resources.ResourceManager("QuareVel.DataExchange.HiTrack.Csv.ResourceFiles.Resources", typeof(Resources).Assembly);
            }
            return resourceMan;
        }
    }

    internal static global::System.Globalization.CultureInfo Culture
    {
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }

    internal static string HiTrackExport_InjectTestFailure
    {
        get { return ResourceManager.GetString("HiTrackExport_InjectTestFailure", resourceCulture); }
    }

    internal static string HiTrackExport_InvalidTestType
    {
        get { return ResourceManager.GetString("HiTrackExport_InvalidTestType", resourceCulture); }
    }

    internal static string HiTrackExporter_LocationType
    {
        get { return ResourceManager.GetString("HiTrackExporter_LocationType", resourceCulture); }
    }

    internal static string HiTrackExporter_PatientFailure
    {
        get { return ResourceManager.GetString("HiTrackExporter_PatientFailure", resourceCulture); }
    }

    internal static string HiTrackExporter_PredefinedComments
    {
        get { return ResourceManager.GetString("HiTrackExporter_PredefinedComments", resourceCulture); }
    }

    internal static string HiTrackExporter_Risk
    {
        get { return ResourceManager.GetString("HiTrackExporter_Risk", resourceCulture); }
    }

    internal static string HiTrackExporter_SkippingPatient
    {
        get { return ResourceManager.GetString("HiTrackExporter_SkippingPatient", resourceCulture); }
    }

    internal static string HiTrackImportSummaryData_IsConfigurationError_Yes
    {
        get { return ResourceManager.GetString("HiTrackImportSummaryData_IsConfigurationError_Yes", resourceCulture); }
    }

    internal static string HiTrackImportSummaryData_IsDeviceSyncRecommended_Yes
    {
        get { return ResourceManager.GetString("HiTrackImportSummaryData_IsDeviceSyncRecommended_Yes", resourceCulture); }
    }

    internal static string HiTrackImportSummaryData_IsPickListDataImported_No
    {
        get { return ResourceManager.GetString("HiTrackImportSummaryData_IsPickListDataImported_No", resourceCulture); }
    }

    internal static string HiTrackImportSummaryData_IsPickListDataImported_Yes
    {
        get { return ResourceManager.GetString("HiTrackImportSummaryData_IsPickListDataImported_Yes", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_ActivatedUsers
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_ActivatedUsers", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_Audiologist
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_Audiologist", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_AudiologistImportFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_AudiologistImportFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_ChangedUserMessage
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_ChangedUserMessage", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_DatabaseElementsWithSameCode
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_DatabaseElementsWithSameCode", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_DeactivatedUsers
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_DeactivatedUsers", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_DuplicateCodeImportFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_DuplicateCodeImportFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_Hospital
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_Hospital", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_HospitalDeactivationFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_HospitalDeactivationFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_HospitalImportFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_HospitalImportFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_HospitalImportNoSiteFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_HospitalImportNoSiteFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_InvalidDefaultProfile
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_InvalidDefaultProfile", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_LoginNamesAlreadyExist
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_LoginNamesAlreadyExist", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_MissingRiskIndicators
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_MissingRiskIndicators", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_NewActiveUsers
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_NewActiveUsers", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_NewInactiveUsers
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_NewInactiveUsers", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_NurseryType
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_NurseryType", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_NurseryTypeDeactivationFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_NurseryTypeDeactivationFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_NurseryTypeImportFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_NurseryTypeImportFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_Patient
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_Patient", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_Pediatrician
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_Pediatrician", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_PhysicianImportFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_PhysicianImportFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_RaceType
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_RaceType", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_RaceTypeDeactivationFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_RaceTypeDeactivationFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_RaceTypeImportFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_RaceTypeImportFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_Screener
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_Screener", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_ScreenerDeactivationFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_ScreenerDeactivationFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_ScreenerImportFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_ScreenerImportFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_SingleImportFailure
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_SingleImportFailure", resourceCulture); }
    }

    internal static string HiTrackPickListImporter_SkippingPatientDuplicateMrn
    {
        get { return ResourceManager.GetString("HiTrackPickListImporter_SkippingPatientDuplicateMrn", resourceCulture); }
    }

    internal static string HiTrack_ConfigurationMissing
    {
        get { return ResourceManager.GetString("HiTrack_ConfigurationMissing", resourceCulture); }
    }

    internal static string HiTrack_DataCollectionFailure
    {
        get { return ResourceManager.GetString("HiTrack_DataCollectionFailure", resourceCulture); }
    }

    internal static string HiTrack_DataConversionFailure
    {
        get { return ResourceManager.GetString("HiTrack_DataConversionFailure", resourceCulture); }
    }

    internal static string HiTrack_ExportDirectoryDoesNotExist
    {
        get { return ResourceManager.GetString("HiTrack_ExportDirectoryDoesNotExist", resourceCulture); }
    }

    internal static string HiTrack_ExportFailure
    {
        get { return ResourceManager.GetString("HiTrack_ExportFailure", resourceCulture); }
    }

    internal static string HiTrack_ExportFileAlreayExist
    {
        get { return ResourceManager.GetString("HiTrack_ExportFileAlreayExist", resourceCulture); }
    }

    internal static string HiTrack_ExportMarkFailure
    {
        get { return ResourceManager.GetString("HiTrack_ExportMarkFailure", resourceCulture); }
    }

    internal static string HiTrack_ExportSummary
    {
        get { return ResourceManager.GetString("HiTrack_ExportSummary", resourceCulture); }
    }

    internal static string HiTrack_NothingToExport
    {
        get { return ResourceManager.GetString("HiTrack_NothingToExport", resourceCulture); }
    }

    internal static string HiTrack_PatientCollectionFailure
    {
        get { return ResourceManager.GetString("HiTrack_PatientCollectionFailure", resourceCulture); }
    }

    internal static string HiTrack_SkippingImport
    {
        get { return ResourceManager.GetString("HiTrack_SkippingImport", resourceCulture); }
    }
}
