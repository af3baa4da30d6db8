namespace QuareVel.TestViewer.Match.WindowsForms.Resources {
    /// <summary>
    ///   The strongly typed resource class of the Match viewer texts and images (AppResources.resx beside it).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.TestViewer.Match.WindowsForms.Resources.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Common_ItemNumber {
            get {
                return ResourceManager.GetString("Common_ItemNumber", resourceCulture);
            }
        }
        
        public static string Common_Level_Caption {
            get {
                return ResourceManager.GetString("Common_Level_Caption", resourceCulture);
            }
        }
        
        public static string Common_PsychometricFunction {
            get {
                return ResourceManager.GetString("Common_PsychometricFunction", resourceCulture);
            }
        }
        
        public static string Common_ResponseTimeInSeconds {
            get {
                return ResourceManager.GetString("Common_ResponseTimeInSeconds", resourceCulture);
            }
        }
        
        public static string Common_Summary {
            get {
                return ResourceManager.GetString("Common_Summary", resourceCulture);
            }
        }
        
        public static string Common_Threshold_Caption {
            get {
                return ResourceManager.GetString("Common_Threshold_Caption", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Fragezeichen {
            get {
                object obj = ResourceManager.GetObject("Fragezeichen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string MatchTestVieweCommon_IntelligibilityInPercent {
            get {
                return ResourceManager.GetString("MatchTestVieweCommon_IntelligibilityInPercent", resourceCulture);
            }
        }
        
        public static string MatchTest_InfoTable_ClickedItem {
            get {
                return ResourceManager.GetString("MatchTest_InfoTable_ClickedItem", resourceCulture);
            }
        }
        
        public static string MatchTest_InfoTable_Test_item {
            get {
                return ResourceManager.GetString("MatchTest_InfoTable_Test_item", resourceCulture);
            }
        }
        
        public static string MatchTest_InfoTable_Test_item2 {
            get {
                return ResourceManager.GetString("MatchTest_InfoTable_Test_item2", resourceCulture);
            }
        }
        
        public static string MatchTest_InfoTable_Test_item3 {
            get {
                return ResourceManager.GetString("MatchTest_InfoTable_Test_item3", resourceCulture);
            }
        }
        
        public static string MatchTest_InfoTable_Test_item4 {
            get {
                return ResourceManager.GetString("MatchTest_InfoTable_Test_item4", resourceCulture);
            }
        }
    }
}
