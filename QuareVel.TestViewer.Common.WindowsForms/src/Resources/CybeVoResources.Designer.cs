namespace QuareVel.TestViewer.Common.WindowsForms.Resources {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CybeVoResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CybeVoResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.TestViewer.Common.WindowsForms.Resources.CybeVoResources", typeof(CybeVoResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Artifact Threshold ähnelt.
        /// </summary>
        public static string AbrOptionParameter_ArtifactThreshold {
            get {
                return ResourceManager.GetString("AbrOptionParameter_ArtifactThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auto-Proceed ähnelt.
        /// </summary>
        public static string AbrOptionParameter_AutoProceed {
            get {
                return ResourceManager.GetString("AbrOptionParameter_AutoProceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auto-Stop ähnelt.
        /// </summary>
        public static string AbrOptionParameter_AutoStop {
            get {
                return ResourceManager.GetString("AbrOptionParameter_AutoStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ABR-Averages ähnelt.
        /// </summary>
        public static string AbrOptionParameter_Averages {
            get {
                return ResourceManager.GetString("AbrOptionParameter_Averages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Click-Rate ähnelt.
        /// </summary>
        public static string AbrOptionParameter_ClickRate {
            get {
                return ResourceManager.GetString("AbrOptionParameter_ClickRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stimulus Jitter ähnelt.
        /// </summary>
        public static string AbrOptionParameter_Jitter {
            get {
                return ResourceManager.GetString("AbrOptionParameter_Jitter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abr-Masking ähnelt.
        /// </summary>
        public static string AbrOptionParameter_Masking {
            get {
                return ResourceManager.GetString("AbrOptionParameter_Masking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rate-Mode ähnelt.
        /// </summary>
        public static string AbrOptionParameter_RateMode {
            get {
                return ResourceManager.GetString("AbrOptionParameter_RateMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stimulus Polarity ähnelt.
        /// </summary>
        public static string AbrOptionParameter_StimulusPolarity {
            get {
                return ResourceManager.GetString("AbrOptionParameter_StimulusPolarity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stimulus Type ähnelt.
        /// </summary>
        public static string AbrOptionParameter_StimulusType {
            get {
                return ResourceManager.GetString("AbrOptionParameter_StimulusType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ASSR-Averages ähnelt.
        /// </summary>
        public static string AssrOptionParameter_Averages {
            get {
                return ResourceManager.GetString("AssrOptionParameter_Averages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2 octaves ähnelt.
        /// </summary>
        public static string Common_2_octaves {
            get {
                return ResourceManager.GetString("Common_2_octaves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hz ähnelt.
        /// </summary>
        public static string Common_Abrevation_Hertz {
            get {
                return ResourceManager.GetString("Common_Abrevation_Hertz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die kHz ähnelt.
        /// </summary>
        public static string Common_Abrevation_KiloHertz {
            get {
                return ResourceManager.GetString("Common_Abrevation_KiloHertz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die k ähnelt.
        /// </summary>
        public static string Common_Abrevation_ShortKiloHertz {
            get {
                return ResourceManager.GetString("Common_Abrevation_ShortKiloHertz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adaptive ähnelt.
        /// </summary>
        public static string Common_Adaptive {
            get {
                return ResourceManager.GetString("Common_Adaptive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dB ähnelt.
        /// </summary>
        public static string Common_db {
            get {
                return ResourceManager.GetString("Common_db", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dBHL ähnelt.
        /// </summary>
        public static string Common_dbhl {
            get {
                return ResourceManager.GetString("Common_dbhl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dB SPL ähnelt.
        /// </summary>
        public static string Common_DbSpl {
            get {
                return ResourceManager.GetString("Common_DbSpl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firmware ähnelt.
        /// </summary>
        public static string Common_Firmware {
            get {
                return ResourceManager.GetString("Common_Firmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firmware Module ähnelt.
        /// </summary>
        public static string Common_FirmwareModule {
            get {
                return ResourceManager.GetString("Common_FirmwareModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fixed ähnelt.
        /// </summary>
        public static string Common_Fixed {
            get {
                return ResourceManager.GetString("Common_Fixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM DPOAE ähnelt.
        /// </summary>
        public static string Common_Fmdpoae {
            get {
                return ResourceManager.GetString("Common_Fmdpoae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1/2 octave ähnelt.
        /// </summary>
        public static string Common_half_octave {
            get {
                return ResourceManager.GetString("Common_half_octave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die L2 ähnelt.
        /// </summary>
        public static string Common_L2 {
            get {
                return ResourceManager.GetString("Common_L2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leak Check ähnelt.
        /// </summary>
        public static string Common_LeakCheck {
            get {
                return ResourceManager.GetString("Common_LeakCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Level ähnelt.
        /// </summary>
        public static string Common_Level {
            get {
                return ResourceManager.GetString("Common_Level", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die [dB] ähnelt.
        /// </summary>
        public static string Common_LevelDb_Brackets {
            get {
                return ResourceManager.GetString("Common_LevelDb_Brackets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Manual ähnelt.
        /// </summary>
        public static string Common_Manual {
            get {
                return ResourceManager.GetString("Common_Manual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die nV ähnelt.
        /// </summary>
        public static string Common_nv {
            get {
                return ResourceManager.GetString("Common_nv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die octave ähnelt.
        /// </summary>
        public static string Common_octave {
            get {
                return ResourceManager.GetString("Common_octave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ok ähnelt.
        /// </summary>
        public static string Common_Ok {
            get {
                return ResourceManager.GetString("Common_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Predefined ähnelt.
        /// </summary>
        public static string Common_Predefined {
            get {
                return ResourceManager.GetString("Common_Predefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die s ähnelt.
        /// </summary>
        public static string Common_sec {
            get {
                return ResourceManager.GetString("Common_sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SN ähnelt.
        /// </summary>
        public static string Common_SerialNumberShort {
            get {
                return ResourceManager.GetString("Common_SerialNumberShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Skipped ähnelt.
        /// </summary>
        public static string Common_Skipped {
            get {
                return ResourceManager.GetString("Common_Skipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Test Duration ähnelt.
        /// </summary>
        public static string Common_TestDuration {
            get {
                return ResourceManager.GetString("Common_TestDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} {1} ähnelt.
        /// </summary>
        public static string Common_Unit_Format {
            get {
                return ResourceManager.GetString("Common_Unit_Format", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stimulus Type ähnelt.
        /// </summary>
        public static string MagicParameter_StimulusType {
            get {
                return ResourceManager.GetString("MagicParameter_StimulusType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Disabled ähnelt.
        /// </summary>
        public static string Option_Disabled {
            get {
                return ResourceManager.GetString("Option_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enabled ähnelt.
        /// </summary>
        public static string Option_Enabled {
            get {
                return ResourceManager.GetString("Option_Enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abort ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Abort {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration Abort ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationAbort {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration Error ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationError {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration Leaky ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationLeaky {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationLeaky", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration Noisy ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationNoisy {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationNoisy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration Timeout ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationTimeout {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Electrode loose ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ElectrodeLoose {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ElectrodeLoose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pass ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Pass {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Pass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probe error ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ProbeError {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ProbeError", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Referred ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Referred {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Referred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unclear ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Unclear {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Unclear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Both Ears ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothEars {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothEars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Both Ears ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothEarsObsolete {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothEarsObsolete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Both Loudspeakers ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothLoudspeakers {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothLoudspeakers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Left Ear ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftEar {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftEar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Left Loudspeaker ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftLoudspeaker {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftLoudspeaker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Right Ear ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightEar {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightEar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Right Loudspeaker ähnelt.
        /// </summary>
        public static string QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightLoudspeaker {
            get {
                return ResourceManager.GetString("QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightLoudspeaker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Instrument ähnelt.
        /// </summary>
        public static string Settings_Instrument_Category {
            get {
                return ResourceManager.GetString("Settings_Instrument_Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} ähnelt.
        /// </summary>
        public static string Settings_Instrument_SerialNumberFormat {
            get {
                return ResourceManager.GetString("Settings_Instrument_SerialNumberFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adaptive Maximum Level ähnelt.
        /// </summary>
        public static string Settings_Parameter_AdaptiveMaxLevel {
            get {
                return ResourceManager.GetString("Settings_Parameter_AdaptiveMaxLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adaptive Minimum Level ähnelt.
        /// </summary>
        public static string Settings_Parameter_AdaptiveMinLevel {
            get {
                return ResourceManager.GetString("Settings_Parameter_AdaptiveMinLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Skip if Abnormal ähnelt.
        /// </summary>
        public static string Settings_Parameter_AsFastAsPossible {
            get {
                return ResourceManager.GetString("Settings_Parameter_AsFastAsPossible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bandwidth ähnelt.
        /// </summary>
        public static string Settings_Parameter_Bandwidth {
            get {
                return ResourceManager.GetString("Settings_Parameter_Bandwidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Acceptance Criterion ähnelt.
        /// </summary>
        public static string Settings_Parameter_CalibrationResult {
            get {
                return ResourceManager.GetString("Settings_Parameter_CalibrationResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Calibration Retries ähnelt.
        /// </summary>
        public static string Settings_Parameter_CalibrationRetries {
            get {
                return ResourceManager.GetString("Settings_Parameter_CalibrationRetries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Parameter ähnelt.
        /// </summary>
        public static string Settings_Parameter_Category {
            get {
                return ResourceManager.GetString("Settings_Parameter_Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LDP Min ähnelt.
        /// </summary>
        public static string Settings_Parameter_LdpMin {
            get {
                return ResourceManager.GetString("Settings_Parameter_LdpMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Masking Noise ähnelt.
        /// </summary>
        public static string Settings_Parameter_MaskingNoise {
            get {
                return ResourceManager.GetString("Settings_Parameter_MaskingNoise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Max Measurement Time ähnelt.
        /// </summary>
        public static string Settings_Parameter_MaxMeasurementTime {
            get {
                return ResourceManager.GetString("Settings_Parameter_MaxMeasurementTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Noise Measurement ähnelt.
        /// </summary>
        public static string Settings_Parameter_MinimumNoise {
            get {
                return ResourceManager.GetString("Settings_Parameter_MinimumNoise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Min Measurement Time ähnelt.
        /// </summary>
        public static string Settings_Parameter_MinMeasurementTime {
            get {
                return ResourceManager.GetString("Settings_Parameter_MinMeasurementTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mode ähnelt.
        /// </summary>
        public static string Settings_Parameter_Mode {
            get {
                return ResourceManager.GetString("Settings_Parameter_Mode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Multichannel ähnelt.
        /// </summary>
        public static string Settings_Parameter_Multichannel {
            get {
                return ResourceManager.GetString("Settings_Parameter_Multichannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Overall Pass Criterion ähnelt.
        /// </summary>
        public static string Settings_Parameter_OverallPassCriterion {
            get {
                return ResourceManager.GetString("Settings_Parameter_OverallPassCriterion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SNR Criterion ähnelt.
        /// </summary>
        public static string Settings_Parameter_SingleSnrCriterion {
            get {
                return ResourceManager.GetString("Settings_Parameter_SingleSnrCriterion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Time Mode ähnelt.
        /// </summary>
        public static string Settings_Parameter_TimeMode {
            get {
                return ResourceManager.GetString("Settings_Parameter_TimeMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start-Time ähnelt.
        /// </summary>
        public static string Settings_TestDuration {
            get {
                return ResourceManager.GetString("Settings_TestDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die expired ähnelt.
        /// </summary>
        public static string Settings_Transducer_CalibrationExpired {
            get {
                return ResourceManager.GetString("Settings_Transducer_CalibrationExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Compare the next calibration date with the current date. ähnelt.
        /// </summary>
        public static string Settings_Transducer_CalibrationExpiredTooltip {
            get {
                return ResourceManager.GetString("Settings_Transducer_CalibrationExpiredTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transducer ähnelt.
        /// </summary>
        public static string Settings_Transducer_Category {
            get {
                return ResourceManager.GetString("Settings_Transducer_Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transducer {0} ähnelt.
        /// </summary>
        public static string Settings_Transducer_Heading {
            get {
                return ResourceManager.GetString("Settings_Transducer_Heading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transducer Left ähnelt.
        /// </summary>
        public static string Settings_Transducer_HeadingLeftEar {
            get {
                return ResourceManager.GetString("Settings_Transducer_HeadingLeftEar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} ({1}) ähnelt.
        /// </summary>
        public static string Settings_Transducer_HeadingNumberFormat {
            get {
                return ResourceManager.GetString("Settings_Transducer_HeadingNumberFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transducer Right ähnelt.
        /// </summary>
        public static string Settings_Transducer_HeadingRightEar {
            get {
                return ResourceManager.GetString("Settings_Transducer_HeadingRightEar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Last Calibration ähnelt.
        /// </summary>
        public static string Settings_Transducer_LastCalibration {
            get {
                return ResourceManager.GetString("Settings_Transducer_LastCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Next Calibration ähnelt.
        /// </summary>
        public static string Settings_Transducer_NextCalibration {
            get {
                return ResourceManager.GetString("Settings_Transducer_NextCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial No. ähnelt.
        /// </summary>
        public static string Settings_Transducer_SerialNumber {
            get {
                return ResourceManager.GetString("Settings_Transducer_SerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} ähnelt.
        /// </summary>
        public static string Settings_Transducer_SerialNumberFormat {
            get {
                return ResourceManager.GetString("Settings_Transducer_SerialNumberFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Type ähnelt.
        /// </summary>
        public static string Settings_Transducer_Type {
            get {
                return ResourceManager.GetString("Settings_Transducer_Type", resourceCulture);
            }
        }
    }
}
