namespace QuareVel {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Nachschlagen lokalisierter Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert.
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ModelExtensionResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ModelExtensionResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ModelExtensionResources", typeof(ModelExtensionResources).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Trial result ähnelt.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die ms ähnelt.
        /// </summary>
        public static string Common_millisec {
            get {
                return ResourceManager.GetString("Common_millisec", resourceCulture);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die English ähnelt.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Italian (default) ähnelt.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Untested ähnelt.
        /// </summary>
        public static string SunTestInformation_ThresholdTextValue_Empty {
            get {
                return ResourceManager.GetString("SunTestInformation_ThresholdTextValue_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Broad Band Noise ähnelt.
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
