namespace QuareVel.TestViewer.Teoae.Common.WindowsForms.Resources {
    /// <summary>
    ///   The strongly typed resource class of the TEOAE viewer texts (AppResources.resx beside it).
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.TestViewer.Teoae.Common.WindowsForms.Resources.AppResources", typeof(AppResources).Assembly);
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
        
        public static string TeoaeCalibrationViewer_AxisLabelMaximumValue {
            get {
                return ResourceManager.GetString("TeoaeCalibrationViewer_AxisLabelMaximumValue", resourceCulture);
            }
        }
        
        public static string TeoaeCalibrationViewer_AxisLabelMinimumValue {
            get {
                return ResourceManager.GetString("TeoaeCalibrationViewer_AxisLabelMinimumValue", resourceCulture);
            }
        }
    }
}
