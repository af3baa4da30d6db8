namespace PATH.DataExchange.PRISARIA.England.ResourceFiles
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EspResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EspResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PATH.DataExchange.PRISARIA.England.ResourceFiles.EspResources", typeof(EspResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string DeviceConfiguration_MissingUsers
        {
            get
            {
                return ResourceManager.GetString("DeviceConfiguration_MissingUsers", resourceCulture);
            }
        }

        internal static string Esp_AbortingTransfer
        {
            get
            {
                return ResourceManager.GetString("Esp_AbortingTransfer", resourceCulture);
            }
        }

        internal static string Esp_CommunicationFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_CommunicationFailure", resourceCulture);
            }
        }

        internal static string Esp_ConfigurationImportError
        {
            get
            {
                return ResourceManager.GetString("Esp_ConfigurationImportError", resourceCulture);
            }
        }

        internal static string Esp_ConfigurationMissing
        {
            get
            {
                return ResourceManager.GetString("Esp_ConfigurationMissing", resourceCulture);
            }
        }

        internal static string Esp_ConfigurationSiteMissing
        {
            get
            {
                return ResourceManager.GetString("Esp_ConfigurationSiteMissing", resourceCulture);
            }
        }

        internal static string Esp_ConfigurationValidationFailed
        {
            get
            {
                return ResourceManager.GetString("Esp_ConfigurationValidationFailed", resourceCulture);
            }
        }

        internal static string Esp_DefaultUserPasswordMissing
        {
            get
            {
                return ResourceManager.GetString("Esp_DefaultUserPasswordMissing", resourceCulture);
            }
        }

        internal static string Esp_DefaultUserProfileMissing
        {
            get
            {
                return ResourceManager.GetString("Esp_DefaultUserProfileMissing", resourceCulture);
            }
        }

        internal static string Esp_DeserializationFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_DeserializationFailure", resourceCulture);
            }
        }

        internal static string Esp_DeviceCreationNotSupported
        {
            get
            {
                return ResourceManager.GetString("Esp_DeviceCreationNotSupported", resourceCulture);
            }
        }

        internal static string Esp_EmptySchemaSet
        {
            get
            {
                return ResourceManager.GetString("Esp_EmptySchemaSet", resourceCulture);
            }
        }

        internal static string Esp_EmpytXmlMessageError
        {
            get
            {
                return ResourceManager.GetString("Esp_EmpytXmlMessageError", resourceCulture);
            }
        }

        internal static string Esp_ExportCleanProblem
        {
            get
            {
                return ResourceManager.GetString("Esp_ExportCleanProblem", resourceCulture);
            }
        }

        internal static string Esp_ExportDeletePatientError
        {
            get
            {
                return ResourceManager.GetString("Esp_ExportDeletePatientError", resourceCulture);
            }
        }

        internal static string Esp_ExportIgnoredTestInstrument
        {
            get
            {
                return ResourceManager.GetString("Esp_ExportIgnoredTestInstrument", resourceCulture);
            }
        }

        internal static string Esp_ExportIgnoredTestUser
        {
            get
            {
                return ResourceManager.GetString("Esp_ExportIgnoredTestUser", resourceCulture);
            }
        }

        internal static string Esp_ExportTestError
        {
            get
            {
                return ResourceManager.GetString("Esp_ExportTestError", resourceCulture);
            }
        }

        internal static string Esp_ExportUpdatePatient
        {
            get
            {
                return ResourceManager.GetString("Esp_ExportUpdatePatient", resourceCulture);
            }
        }

        internal static string Esp_ExportUpdatePatientError
        {
            get
            {
                return ResourceManager.GetString("Esp_ExportUpdatePatientError", resourceCulture);
            }
        }

        internal static string Esp_FacilityDeactivationFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_FacilityDeactivationFailure", resourceCulture);
            }
        }

        internal static string Esp_FacilityImportFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_FacilityImportFailure", resourceCulture);
            }
        }

        internal static string Esp_FacilitySkipped
        {
            get
            {
                return ResourceManager.GetString("Esp_FacilitySkipped", resourceCulture);
            }
        }

        internal static string Esp_FailureMessage
        {
            get
            {
                return ResourceManager.GetString("Esp_FailureMessage", resourceCulture);
            }
        }

        internal static string Esp_InstrumentDeleteFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_InstrumentDeleteFailure", resourceCulture);
            }
        }

        internal static string Esp_InstrumentImportFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_InstrumentImportFailure", resourceCulture);
            }
        }

        internal static string Esp_InstrumentSkippedDuplicateCode
        {
            get
            {
                return ResourceManager.GetString("Esp_InstrumentSkippedDuplicateCode", resourceCulture);
            }
        }

        internal static string Esp_InstrumentSkippedEmptyCode
        {
            get
            {
                return ResourceManager.GetString("Esp_InstrumentSkippedEmptyCode", resourceCulture);
            }
        }

        internal static string Esp_InternalTestId
        {
            get
            {
                return ResourceManager.GetString("Esp_InternalTestId", resourceCulture);
            }
        }

        internal static string Esp_InvalidConfigurationReceived
        {
            get
            {
                return ResourceManager.GetString("Esp_InvalidConfigurationReceived", resourceCulture);
            }
        }

        internal static string Esp_InvalidMessage
        {
            get
            {
                return ResourceManager.GetString("Esp_InvalidMessage", resourceCulture);
            }
        }

        internal static string Esp_LocationDeactivationFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_LocationDeactivationFailure", resourceCulture);
            }
        }

        internal static string Esp_LocationImportFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_LocationImportFailure", resourceCulture);
            }
        }

        internal static string Esp_LocationSkipped
        {
            get
            {
                return ResourceManager.GetString("Esp_LocationSkipped", resourceCulture);
            }
        }

        internal static string Esp_NoFailureReasonGiven
        {
            get
            {
                return ResourceManager.GetString("Esp_NoFailureReasonGiven", resourceCulture);
            }
        }

        internal static string Esp_NoResponse
        {
            get
            {
                return ResourceManager.GetString("Esp_NoResponse", resourceCulture);
            }
        }

        internal static string Esp_NoSystemLanguage
        {
            get
            {
                return ResourceManager.GetString("Esp_NoSystemLanguage", resourceCulture);
            }
        }

        internal static string Esp_operationFailed
        {
            get
            {
                return ResourceManager.GetString("Esp_operationFailed", resourceCulture);
            }
        }

        internal static string Esp_operationSuccessfully
        {
            get
            {
                return ResourceManager.GetString("Esp_operationSuccessfully", resourceCulture);
            }
        }

        internal static string Esp_PatientRiskSkippedUnknown
        {
            get
            {
                return ResourceManager.GetString("Esp_PatientRiskSkippedUnknown", resourceCulture);
            }
        }

        internal static string Esp_PatientRiskSkippedUnnamed
        {
            get
            {
                return ResourceManager.GetString("Esp_PatientRiskSkippedUnnamed", resourceCulture);
            }
        }

        internal static string Esp_RemoteAddressMissing
        {
            get
            {
                return ResourceManager.GetString("Esp_RemoteAddressMissing", resourceCulture);
            }
        }

        internal static string Esp_RiskImportInternalError
        {
            get
            {
                return ResourceManager.GetString("Esp_RiskImportInternalError", resourceCulture);
            }
        }

        internal static string Esp_RiskIndicatorImportFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_RiskIndicatorImportFailure", resourceCulture);
            }
        }

        internal static string Esp_RiskSkippedDuplicateCode
        {
            get
            {
                return ResourceManager.GetString("Esp_RiskSkippedDuplicateCode", resourceCulture);
            }
        }

        internal static string Esp_RiskSkippedDuplicateName
        {
            get
            {
                return ResourceManager.GetString("Esp_RiskSkippedDuplicateName", resourceCulture);
            }
        }

        internal static string Esp_RiskSkippedEmptyId
        {
            get
            {
                return ResourceManager.GetString("Esp_RiskSkippedEmptyId", resourceCulture);
            }
        }

        internal static string Esp_RiskSkippedEmptyValue
        {
            get
            {
                return ResourceManager.GetString("Esp_RiskSkippedEmptyValue", resourceCulture);
            }
        }

        internal static string Esp_SendTestResultFailed
        {
            get
            {
                return ResourceManager.GetString("Esp_SendTestResultFailed", resourceCulture);
            }
        }

        internal static string Esp_SerializationFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_SerializationFailure", resourceCulture);
            }
        }

        internal static string Esp_ShowDetailsCommand_CommunicationProtocol
        {
            get
            {
                return ResourceManager.GetString("Esp_ShowDetailsCommand_CommunicationProtocol", resourceCulture);
            }
        }

        internal static string Esp_ShowDetailsCommand_NoDetailsAvailable
        {
            get
            {
                return ResourceManager.GetString("Esp_ShowDetailsCommand_NoDetailsAvailable", resourceCulture);
            }
        }

        internal static string Esp_SiteImportFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_SiteImportFailure", resourceCulture);
            }
        }

        internal static string Esp_SubsequentFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_SubsequentFailure", resourceCulture);
            }
        }

        internal static string Esp_SuccessfullExportMessage
        {
            get
            {
                return ResourceManager.GetString("Esp_SuccessfullExportMessage", resourceCulture);
            }
        }

        internal static string Esp_TransmissionIdTableHeader
        {
            get
            {
                return ResourceManager.GetString("Esp_TransmissionIdTableHeader", resourceCulture);
            }
        }

        internal static string Esp_TransmissionResultMessage
        {
            get
            {
                return ResourceManager.GetString("Esp_TransmissionResultMessage", resourceCulture);
            }
        }

        internal static string Esp_TransmissionResultReportHeader
        {
            get
            {
                return ResourceManager.GetString("Esp_TransmissionResultReportHeader", resourceCulture);
            }
        }

        internal static string Esp_TransmissionResultReportTitle
        {
            get
            {
                return ResourceManager.GetString("Esp_TransmissionResultReportTitle", resourceCulture);
            }
        }

        internal static string Esp_TransmissionResultTestTime
        {
            get
            {
                return ResourceManager.GetString("Esp_TransmissionResultTestTime", resourceCulture);
            }
        }

        internal static string Esp_TransmissionResultTestType
        {
            get
            {
                return ResourceManager.GetString("Esp_TransmissionResultTestType", resourceCulture);
            }
        }

        internal static string Esp_UserDeactivationFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_UserDeactivationFailure", resourceCulture);
            }
        }

        internal static string Esp_UserImportFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_UserImportFailure", resourceCulture);
            }
        }

        internal static string Esp_UserSkippedAlreadyHandled
        {
            get
            {
                return ResourceManager.GetString("Esp_UserSkippedAlreadyHandled", resourceCulture);
            }
        }

        internal static string Esp_UserSkippedDuplicate
        {
            get
            {
                return ResourceManager.GetString("Esp_UserSkippedDuplicate", resourceCulture);
            }
        }

        internal static string Esp_UserSkippedEmptyId
        {
            get
            {
                return ResourceManager.GetString("Esp_UserSkippedEmptyId", resourceCulture);
            }
        }

        internal static string Esp_ValidationFailure
        {
            get
            {
                return ResourceManager.GetString("Esp_ValidationFailure", resourceCulture);
            }
        }

        internal static string Esp_WrongNameSpace
        {
            get
            {
                return ResourceManager.GetString("Esp_WrongNameSpace", resourceCulture);
            }
        }

        internal static string S4HServiceUnavailable_ProtocolException
        {
            get
            {
                return ResourceManager.GetString("S4HServiceUnavailable_ProtocolException", resourceCulture);
            }
        }

        internal static string User_LocalAdmin_Description
        {
            get
            {
                return ResourceManager.GetString("User_LocalAdmin_Description", resourceCulture);
            }
        }

        internal static string User_LocalAdmin_LoginName
        {
            get
            {
                return ResourceManager.GetString("User_LocalAdmin_LoginName", resourceCulture);
            }
        }

        internal static string UserProfile_LocalAdmin_Description
        {
            get
            {
                return ResourceManager.GetString("UserProfile_LocalAdmin_Description", resourceCulture);
            }
        }

        internal static string UserProfile_LocalAdmin_Name
        {
            get
            {
                return ResourceManager.GetString("UserProfile_LocalAdmin_Name", resourceCulture);
            }
        }

        internal static string UserProfile_SeniorScreener_Description
        {
            get
            {
                return ResourceManager.GetString("UserProfile_SeniorScreener_Description", resourceCulture);
            }
        }

        internal static string UserProfile_SeniorScreener_Name
        {
            get
            {
                return ResourceManager.GetString("UserProfile_SeniorScreener_Name", resourceCulture);
            }
        }

        internal static string UserProfileHierarchy_Admin_Description
        {
            get
            {
                return ResourceManager.GetString("UserProfileHierarchy_Admin_Description", resourceCulture);
            }
        }

        internal static string UserProfileHierarchy_Admin_Name
        {
            get
            {
                return ResourceManager.GetString("UserProfileHierarchy_Admin_Name", resourceCulture);
            }
        }

        internal static string UserProfileHierarchy_LocalAdmin_Description
        {
            get
            {
                return ResourceManager.GetString("UserProfileHierarchy_LocalAdmin_Description", resourceCulture);
            }
        }

        internal static string UserProfileHierarchy_LocalAdmin_Name
        {
            get
            {
                return ResourceManager.GetString("UserProfileHierarchy_LocalAdmin_Name", resourceCulture);
            }
        }

        internal static string UserProfileHierarchy_Screener_Description
        {
            get
            {
                return ResourceManager.GetString("UserProfileHierarchy_Screener_Description", resourceCulture);
            }
        }

        internal static string UserProfileHierarchy_Screener_Name
        {
            get
            {
                return ResourceManager.GetString("UserProfileHierarchy_Screener_Name", resourceCulture);
            }
        }

        internal static string UserProfileHierarchy_SeniorScreener_Description
        {
            get
            {
                return ResourceManager.GetString("UserProfileHierarchy_SeniorScreener_Description", resourceCulture);
            }
        }

        internal static string UserProfileHierarchy_SeniorScreener_Name
        {
            get
            {
                return ResourceManager.GetString("UserProfileHierarchy_SeniorScreener_Name", resourceCulture);
            }
        }
    }
}
