namespace QuareVel.JALROVEX.Model.Extensions {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert.
    // mittels eines Tools wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AsagModelExtensionResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AsagModelExtensionResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ASAG.Model.Extensions.AsagModelExtensionResources", typeof(AsagModelExtensionResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Result ähnelt.
        /// </summary>
        public static string BasdTestInformation_TrialResult {
            get {
                return ResourceManager.GetString("BasdTestInformation_TrialResult", resourceCulture);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die dB ähnelt.
        /// </summary>
        public static string Common_db {
            get {
                return ResourceManager.GetString("Common_db", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dB HL ähnelt.
        /// </summary>
        public static string Common_DbHl {
            get {
                return ResourceManager.GetString("Common_DbHl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dB SNR ähnelt.
        /// </summary>
        public static string Common_DbSnr {
            get {
                return ResourceManager.GetString("Common_DbSnr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die msec ähnelt.
        /// </summary>
        public static string Common_millisec {
            get {
                return ResourceManager.GetString("Common_millisec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Runtime Error ähnelt.
        /// </summary>
        public static string DeviceHealthStatus_FlashRuntimeError {
            get {
                return ResourceManager.GetString("DeviceHealthStatus_FlashRuntimeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AbrJewettRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AbrJewettRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AbrJewettRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ABR Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AbrRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AbrRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ABR Screening Preset ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AbrScreeningPreset {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AbrScreeningPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ABR Screening Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AbrScreeningRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AbrScreeningRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AlgoAbrRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AlgoAbrRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AlgoAbrRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ASSR Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AssrRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AssrRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Audiogram Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AudiogramRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__AudiogramRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BASD Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__BasdRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__BasdRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CD Player Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__CdPlayerRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__CdPlayerRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE DIAG Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeDiagnosticRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeDiagnosticRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE Fine Structure Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeFineStructureRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeFineStructureRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE Quick Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeQuickRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeQuickRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE Screening Preset ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeScreeningPreset {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeScreeningPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE Screening Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeScreeningRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeScreeningRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE Threshold Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeThresholdRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__DpoaeThresholdRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E-ABR Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EAbrRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EAbrRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ECochGRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__ECochGRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__ECochGRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die e-Reflex Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EReflexRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EReflexRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ETF Non Perforated Record Identifier ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EtfNonPerforatedRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EtfNonPerforatedRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ETF Patulous Record Identifier ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EtfPatulousRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EtfPatulousRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ETF Rupture Record Identifier ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EtfPerforatedRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__EtfPerforatedRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FacilityRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__FacilityRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__FacilityRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FreeTextCommentRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__FreeTextCommentRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__FreeTextCommentRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ignore Me Record ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__IgnoreMeRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__IgnoreMeRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die InstrumentConfiguration ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__InstrumentConfiguration {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__InstrumentConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die InstrumentInformation ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__InstrumentInformation {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__InstrumentInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LicenseInformation ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__LicenseInformation {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__LicenseInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Live Speech Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__LiveSpeechRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__LiveSpeechRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LocationTypeRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__LocationTypeRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__LocationTypeRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MagicAudioRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MagicAudioRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MagicAudioRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MagicScreenRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MagicScreenRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MagicScreenRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Match Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MatchRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MatchRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MAUS Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MausRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MausRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Message Of The Day ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MessageOfTheDayRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MessageOfTheDayRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MiRE Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MireRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__MireRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PatientFieldSetupRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PatientFieldSetupRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PatientFieldSetupRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PatientFieldSetupRecordNoTracking ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PatientFieldSetupRecordNoTracking {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PatientFieldSetupRecordNoTr" +
                        "acking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Patient Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PatientRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PatientRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PatientStatusRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PatientStatusRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PatientStatusRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PredefinedCommentAssociationRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PredefinedCommentAssociationRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PredefinedCommentAssociati" +
                        "onRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PredefinedCommentRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PredefinedCommentRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PredefinedCommentRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Presets - ABR ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PresetAbr {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PresetAbr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Presets - DPOAE Record ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PresetDpoae {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PresetDpoae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Presets - TEOAE ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PresetTeoae {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PresetTeoae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PTA Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PtaRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__PtaRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Quick ABR Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__QuickAbrRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__QuickAbrRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reflex Adapt. Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__ReflexDecayRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__ReflexDecayRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reflex Latency Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__ReflexLatencyRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__ReflexLatencyRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Acoustic Reflex - Suppress. Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__ReflexRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__ReflexRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RiskIndicatorAssociationRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__RiskIndicatorAssociationRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__RiskIndicatorAssociationRe" +
                        "cord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RiskIndicatorRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__RiskIndicatorRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__RiskIndicatorRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SUN Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__SunRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__SunRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TEOAE DIAG Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__TeoaeDiagnosticRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__TeoaeDiagnosticRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TEOAE QUICK Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__TeoaeQuickRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__TeoaeQuickRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TEOAE Screening Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__TeoaeScreeningRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__TeoaeScreeningRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VRE (Tymp.) Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__TympRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__TympRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die UserProfile ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__UserProfile {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__UserProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die UserRecord ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__UserRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__UserRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die UST Result ähnelt.
        /// </summary>
        public static string QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__UstRecord {
            get {
                return ResourceManager.GetString("QuareVel__ASAG__Model__FlashData__FlashDataRecordIdentifier__UstRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AccuScreen2-Koppler ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__AccuScreen2Coupler {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__AccuScreen2Coupler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AccuScreen2-DPOAE ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__AccuScreen2Dpoae {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__AccuScreen2Dpoae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AccuScreen2-Loopback ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__AccuScreen2Loopback {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__AccuScreen2Loopback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AccuScreen2-TEOAE ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__AccuScreen2Teoae {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__AccuScreen2Teoae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die B81 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__B81 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__B81", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die B81-P Patientenkey ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__B81WithKey {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__B81WithKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die B-ASTv1 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Bast {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Bast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die B-ASTv2 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Bast2 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Bast2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Knochen ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Bone {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Bone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Knochen-P Patientenkey ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__BoneWithKey {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__BoneWithKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OAE-Kabel ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__ComCable {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__ComCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DD45-Kontra ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__DD45Contra {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__DD45Contra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE-Alpha ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeAlpha {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeAlpha", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE-Kind ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeChild {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeChild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE-Kind2 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeChild2 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeChild2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE-NewBorn ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeNewBorn {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeNewBorn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE-Tymp ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeTymp {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeTymp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE-Tymp2 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeTymp2 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeTymp2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE-VIP ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeVIP {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeVIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DPOAE-VIP2 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeVIP2 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__DpoaeVIP2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ECOCHG-Kabel ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__ECochGCable {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__ECochGCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ER-3A ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Er3A {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Er3A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ER-3C Stereo ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Er3C {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Er3C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ER-3C Mono ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Er3CMono {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Er3CMono", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freifeld ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__FreeField {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__FreeField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Galvanically Isolated Free Field Speaker ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__GalvanicallyIsolatedFreeFieldSpeaker {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__GalvanicallyIsolatedFreeFieldSpeaker" +
                        "", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GBE Ohrstöpsel ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__GbeEarphone {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__GbeEarphone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HD201 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Hd201 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Hd201", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HDA200 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Hda200 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Hda200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HDA280 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Hda280 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Hda280", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die HDA300 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Hda300 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Hda300", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IP30 Stereo ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Ip30 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Ip30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die IP30 Mono ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Ip30Mono {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Ip30Mono", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Labeldrucker ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__LabelPrinter {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__LabelPrinter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Line Out ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__LineOut {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__LineOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Clamp ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback1 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Dpoae ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback10 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_KnKh ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback11 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Mpmh ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback12 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Abr ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback2 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Aep ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback3 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Asc ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback4 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Mire ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback5 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Plm ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback6 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Pta ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback7 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Reflex ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback8 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loopback_Teoae ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Loopback9 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Loopback9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maico_DD45 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__MaicoDD45 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__MaicoDD45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maico-DD45 un-korrigiert ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__MaicoDD45Uncorrected {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__MaicoDD45Uncorrected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DD65 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__MaicoDD65 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__MaicoDD65", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ME70-Kopfhörer ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Me70 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Me70", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OtoStep EC ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__OtoInsert {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__OtoInsert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PTA-E ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__PathEcc {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__PathEcc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Patientenkey ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__PatKey {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__PatKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PD81 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Pd81 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Pd81", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Piep ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Piep {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Piep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Piepm ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Piepm {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Piepm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Port_Leer ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__PortEmpty {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__PortEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Talk-Through ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__TalkThrough {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__TalkThrough", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TDH39 Stereo ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Tdh39 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Tdh39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TEOAE-Kind ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__TeoaeChild {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__TeoaeChild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TEOAE-Kind2 ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__TeoaeChild2 {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__TeoaeChild2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TEOAE-NewBorn ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__TeoaeNewBorn {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__TeoaeNewBorn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kabel ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__TriggerCable {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__TriggerCable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unknown ähnelt.
        /// </summary>
        public static string QuareVel__TransducerManagement__Model__ProbeTypes__Unknown {
            get {
                return ResourceManager.GetString("QuareVel__TransducerManagement__Model__ProbeTypes__Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dBA SPL @ 500 Hz ähnelt.
        /// </summary>
        public static string ReflexTestViewer_LevelText {
            get {
                return ResourceManager.GetString("ReflexTestViewer_LevelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die daPa ähnelt.
        /// </summary>
        public static string ReflexTestViewer_PressureText {
            get {
                return ResourceManager.GetString("ReflexTestViewer_PressureText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adaptive Mode ähnelt.
        /// </summary>
        public static string SunDetailSubReport_AdaptiveModeLabelText {
            get {
                return ResourceManager.GetString("SunDetailSubReport_AdaptiveModeLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  Fixed Mode ähnelt.
        /// </summary>
        public static string SunDetailSubReport_FixedModeLabelText {
            get {
                return ResourceManager.GetString("SunDetailSubReport_FixedModeLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Farsi ähnelt.
        /// </summary>
        public static string SunTestInformation_CharacterSet_Farsi {
            get {
                return ResourceManager.GetString("SunTestInformation_CharacterSet_Farsi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Greek ähnelt.
        /// </summary>
        public static string SunTestInformation_CharacterSet_Greek {
            get {
                return ResourceManager.GetString("SunTestInformation_CharacterSet_Greek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hindi ähnelt.
        /// </summary>
        public static string SunTestInformation_CharacterSet_Hindi {
            get {
                return ResourceManager.GetString("SunTestInformation_CharacterSet_Hindi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Latin ähnelt.
        /// </summary>
        public static string SunTestInformation_CharacterSet_Latin {
            get {
                return ResourceManager.GetString("SunTestInformation_CharacterSet_Latin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Russian ähnelt.
        /// </summary>
        public static string SunTestInformation_CharacterSet_Russian {
            get {
                return ResourceManager.GetString("SunTestInformation_CharacterSet_Russian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die US English ähnelt.
        /// </summary>
        public static string SunTestInformation_TestLanguage_English_US {
            get {
                return ResourceManager.GetString("SunTestInformation_TestLanguage_English_US", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die French ähnelt.
        /// </summary>
        public static string SunTestInformation_TestLanguage_French {
            get {
                return ResourceManager.GetString("SunTestInformation_TestLanguage_French", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die German ähnelt.
        /// </summary>
        public static string SunTestInformation_TestLanguage_German {
            get {
                return ResourceManager.GetString("SunTestInformation_TestLanguage_German", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hindi ähnelt.
        /// </summary>
        public static string SunTestInformation_TestLanguage_Hindi {
            get {
                return ResourceManager.GetString("SunTestInformation_TestLanguage_Hindi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Italian ähnelt.
        /// </summary>
        public static string SunTestInformation_TestLanguage_Italian {
            get {
                return ResourceManager.GetString("SunTestInformation_TestLanguage_Italian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Italian_default ähnelt.
        /// </summary>
        public static string SunTestInformation_TestLanguage_Italian_Default {
            get {
                return ResourceManager.GetString("SunTestInformation_TestLanguage_Italian_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Russian ähnelt.
        /// </summary>
        public static string SunTestInformation_TestLanguage_Russian {
            get {
                return ResourceManager.GetString("SunTestInformation_TestLanguage_Russian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spanish ähnelt.
        /// </summary>
        public static string SunTestInformation_TestLanguage_Spanish {
            get {
                return ResourceManager.GetString("SunTestInformation_TestLanguage_Spanish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die (blank) ähnelt.
        /// </summary>
        public static string SunTestInformation_ThresholdTextValue_Empty {
            get {
                return ResourceManager.GetString("SunTestInformation_ThresholdTextValue_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Broadband Noise ähnelt.
        /// </summary>
        public static string SunTestViewer_NoiseType_BroadBandNoise {
            get {
                return ResourceManager.GetString("SunTestViewer_NoiseType_BroadBandNoise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Low Pass Noise ähnelt.
        /// </summary>
        public static string SunTestViewer_NoiseType_LowPassNoise {
            get {
                return ResourceManager.GetString("SunTestViewer_NoiseType_LowPassNoise", resourceCulture);
            }
        }
    }
}
