namespace QuareVel.JALROVEX.Model {
    
    
    /// <summary>
    ///   A strongly typed resource class for the texts of the JALROVEX model.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AsagModelResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AsagModelResources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.JALROVEX.Model.AsagModelResources", typeof(AsagModelResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AbrScreeningLevel_30Db {
            get {
                return ResourceManager.GetString("AbrScreeningLevel_30Db", resourceCulture);
            }
        }

        public static string AbrScreeningLevel_35Db {
            get {
                return ResourceManager.GetString("AbrScreeningLevel_35Db", resourceCulture);
            }
        }

        public static string AbrScreeningLevel_40Db {
            get {
                return ResourceManager.GetString("AbrScreeningLevel_40Db", resourceCulture);
            }
        }

        public static string AbrScreeningLevel_45Db {
            get {
                return ResourceManager.GetString("AbrScreeningLevel_45Db", resourceCulture);
            }
        }

        public static string AbrScreeningLevel_50Db {
            get {
                return ResourceManager.GetString("AbrScreeningLevel_50Db", resourceCulture);
            }
        }

        public static string AbrStimulusDuringPause_No {
            get {
                return ResourceManager.GetString("AbrStimulusDuringPause_No", resourceCulture);
            }
        }

        public static string AbrStimulusDuringPause_Yes {
            get {
                return ResourceManager.GetString("AbrStimulusDuringPause_Yes", resourceCulture);
            }
        }

        public static string AssrAbr_AutoStart_No {
            get {
                return ResourceManager.GetString("AssrAbr_AutoStart_No", resourceCulture);
            }
        }

        public static string AssrAbr_AutoStart_Yes {
            get {
                return ResourceManager.GetString("AssrAbr_AutoStart_Yes", resourceCulture);
            }
        }

        public static string AssrMearingTime_10Minutes {
            get {
                return ResourceManager.GetString("AssrMearingTime_10Minutes", resourceCulture);
            }
        }

        public static string AssrMearingTime_5Minutes {
            get {
                return ResourceManager.GetString("AssrMearingTime_5Minutes", resourceCulture);
            }
        }

        public static string AssrMearingTime_6Minutes {
            get {
                return ResourceManager.GetString("AssrMearingTime_6Minutes", resourceCulture);
            }
        }

        public static string AssrMearingTime_7Minutes {
            get {
                return ResourceManager.GetString("AssrMearingTime_7Minutes", resourceCulture);
            }
        }

        public static string AssrMearingTime_8Minutes {
            get {
                return ResourceManager.GetString("AssrMearingTime_8Minutes", resourceCulture);
            }
        }

        public static string AssrMearingTime_9Minutes {
            get {
                return ResourceManager.GetString("AssrMearingTime_9Minutes", resourceCulture);
            }
        }

        public static string AssrPassCriterion_2Of3 {
            get {
                return ResourceManager.GetString("AssrPassCriterion_2Of3", resourceCulture);
            }
        }

        public static string AssrPassCriterion_3Of3 {
            get {
                return ResourceManager.GetString("AssrPassCriterion_3Of3", resourceCulture);
            }
        }

        public static string DeviceInformation_DeviceUserName {
            get {
                return ResourceManager.GetString("DeviceInformation_DeviceUserName", resourceCulture);
            }
        }

        public static string DeviceInformation_Firmware {
            get {
                return ResourceManager.GetString("DeviceInformation_Firmware", resourceCulture);
            }
        }

        public static string DeviceInformation_Serial {
            get {
                return ResourceManager.GetString("DeviceInformation_Serial", resourceCulture);
            }
        }

        public static string MainsFrequencyConfiguration_Auto {
            get {
                return ResourceManager.GetString("MainsFrequencyConfiguration_Auto", resourceCulture);
            }
        }

        public static string MainsFrequencyConfiguration_Fifty_Hz {
            get {
                return ResourceManager.GetString("MainsFrequencyConfiguration_Fifty_Hz", resourceCulture);
            }
        }

        public static string MainsFrequencyConfiguration_Sixty_Hz {
            get {
                return ResourceManager.GetString("MainsFrequencyConfiguration_Sixty_Hz", resourceCulture);
            }
        }

        public static string NormAreaFactory_NormArea_Estimated {
            get {
                return ResourceManager.GetString("NormAreaFactory_NormArea_Estimated", resourceCulture);
            }
        }

        public static string NormAreaFactory_PatientType_Adult {
            get {
                return ResourceManager.GetString("NormAreaFactory_PatientType_Adult", resourceCulture);
            }
        }

        public static string NormAreaFactory_PatientType_Child12Month {
            get {
                return ResourceManager.GetString("NormAreaFactory_PatientType_Child12Month", resourceCulture);
            }
        }

        public static string NormAreaFactory_PatientType_Child2Month {
            get {
                return ResourceManager.GetString("NormAreaFactory_PatientType_Child2Month", resourceCulture);
            }
        }

        public static string NormAreaFactory_PatientType_Child6Month {
            get {
                return ResourceManager.GetString("NormAreaFactory_PatientType_Child6Month", resourceCulture);
            }
        }

        public static string NormAreaFactory_PatientType_NewBorn {
            get {
                return ResourceManager.GetString("NormAreaFactory_PatientType_NewBorn", resourceCulture);
            }
        }

        public static string NormAreaFactory_PatientType_None {
            get {
                return ResourceManager.GetString("NormAreaFactory_PatientType_None", resourceCulture);
            }
        }

        public static string PresetCategory_BasicScreening {
            get {
                return ResourceManager.GetString("PresetCategory_BasicScreening", resourceCulture);
            }
        }

        public static string PresetCategory_EnhancedScreening {
            get {
                return ResourceManager.GetString("PresetCategory_EnhancedScreening", resourceCulture);
            }
        }

        public static string Preset_Status_Active {
            get {
                return ResourceManager.GetString("Preset_Status_Active", resourceCulture);
            }
        }

        public static string Preset_Status_Inactive {
            get {
                return ResourceManager.GetString("Preset_Status_Inactive", resourceCulture);
            }
        }

        public static string QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM_LEFT {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM_LEFT", resourceCulture);
            }
        }

        public static string QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM_SIMUL {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM_SIMUL", resourceCulture);
            }
        }

        public static string QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM__RIGHT {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM__RIGHT", resourceCulture);
            }
        }

        public static string QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM__SEQN {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__AudiologyTestInformation__AlgoAbr__AlgoScreeningMethod__SRSSM__SEQN", resourceCulture);
            }
        }
    }
}
