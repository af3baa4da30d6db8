namespace QuareVel.TestViewer.Dpoae.Common.WindowsForms.Resources {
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
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.TestViewer.Dpoae.Common.WindowsForms.Resources.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die aktuelle CurrentUICulture-Eigenschaft des aktuellen Threads für alle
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Ldp [dB SPL] ähnelt.
        /// </summary>
        public static string AxisTitle_Ldp_dB_SPL {
            get {
                return ResourceManager.GetString("AxisTitle_Ldp_dB_SPL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2f1 [Hz] ähnelt.
        /// </summary>
        public static string DpGramViewer_AxisX_Title {
            get {
                return ResourceManager.GetString("DpGramViewer_AxisX_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frequenz: {1} Hz{0}Low-Level: {3} dB HL{0}Wiederholungen: {4} von {5}{0}Rauschen: {7} dB ähnelt.
        /// </summary>
        public static string DpGramViewer_DpGramViewer_NoiseFloorSeries_Tooltip {
            get {
                return ResourceManager.GetString("DpGramViewer_DpGramViewer_NoiseFloorSeries_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stufe: {0}{2}Ungültige Datenpunkte: {1} Hz{2} ähnelt.
        /// </summary>
        public static string DpGramViewer_DpStimulusLevelSeries_Tooltip {
            get {
                return ResourceManager.GetString("DpGramViewer_DpStimulusLevelSeries_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zu viele Pegel in den Testdaten gefunden. ähnelt.
        /// </summary>
        public static string DpGramViewer_Error_TooManyLevelsInData {
            get {
                return ResourceManager.GetString("DpGramViewer_Error_TooManyLevelsInData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stufe: {0}{2}Testbewertung nicht möglich: {1} Hz{2} ähnelt.
        /// </summary>
        public static string DpGramViewer_InvalidDpStimulusLevelSeries_Tooltip {
            get {
                return ResourceManager.GetString("DpGramViewer_InvalidDpStimulusLevelSeries_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frequenz: {1} Hz{0}Low-Level: {3} dB HL{0}Wiederholungen: {4} von {5}{0}Testbewertung nicht möglich. ähnelt.
        /// </summary>
        public static string DpGramViewer_InvalidNoiselSeries_Tooltip {
            get {
                return ResourceManager.GetString("DpGramViewer_InvalidNoiselSeries_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ldp [dB SPL] ähnelt.
        /// </summary>
        public static string DpGramViewer_UserFriendlyStimulusLevelLevel {
            get {
                return ResourceManager.GetString("DpGramViewer_UserFriendlyStimulusLevelLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frequenz [Hz] ähnelt.
        /// </summary>
        public static string DpIoFunctionsViewer_AxisX_Title {
            get {
                return ResourceManager.GetString("DpIoFunctionsViewer_AxisX_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ldp: {0} dB SPL ähnelt.
        /// </summary>
        public static string DpIoFunctionsViewer_DpStimulusLevelSeries_Tooltip {
            get {
                return ResourceManager.GetString("DpIoFunctionsViewer_DpStimulusLevelSeries_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zu viele Frequenzen in den Testdaten gefunden. ähnelt.
        /// </summary>
        public static string DpIoFunctionsViewer_Error_TooManyFrequenciesInData {
            get {
                return ResourceManager.GetString("DpIoFunctionsViewer_Error_TooManyFrequenciesInData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} Hz ähnelt.
        /// </summary>
        public static string DpIoFunctionsViewer_FrequencyDisplay_Hz {
            get {
                return ResourceManager.GetString("DpIoFunctionsViewer_FrequencyDisplay_Hz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} kHz ähnelt.
        /// </summary>
        public static string DpIoFunctionsViewer_FrequencyDisplay_Khz {
            get {
                return ResourceManager.GetString("DpIoFunctionsViewer_FrequencyDisplay_Khz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frequenz: 2f1: {0} Hz{1}Ldp: {2} dB SPL{1}{3} ähnelt.
        /// </summary>
        public static string DpIoFunctionsViewer_InvalidDpStimulusLevel_MarkerTooltip {
            get {
                return ResourceManager.GetString("DpIoFunctionsViewer_InvalidDpStimulusLevel_MarkerTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frequenz: 2f1: {0} Hz{1}Ldp: {2} dB SPL{1}Noisefloor: {3:0.0} dB SPL{1}Testbewertung nicht möglich ähnelt.
        /// </summary>
        public static string DpIoFunctionsViewer_InvalidNoiseFloor_MarkerTooltip {
            get {
                return ResourceManager.GetString("DpIoFunctionsViewer_InvalidNoiseFloor_MarkerTooltip", resourceCulture);
            }
        }
    }
}
