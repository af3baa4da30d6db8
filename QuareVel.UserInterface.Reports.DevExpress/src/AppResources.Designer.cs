namespace QuareVel.UserInterface.Reports.DevExpress {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal AppResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("QuareVel.UserInterface.Reports.DevExpress.AppResources", typeof(AppResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ReportSetupService_ApplyWatermark_Evaluation {
            get {
                return ResourceManager.GetString("ReportSetupService_ApplyWatermark_Evaluation", resourceCulture);
            }
        }
        
        internal static string Reporting_SideBySide_ExtendedHeader {
            get {
                return ResourceManager.GetString("Reporting_SideBySide_ExtendedHeader", resourceCulture);
            }
        }
        
        internal static string Reporting_SideBySide_ExtendedHeaderWithTransducerName {
            get {
                return ResourceManager.GetString("Reporting_SideBySide_ExtendedHeaderWithTransducerName", resourceCulture);
            }
        }
        
        internal static string Reporting_SideBySide_Header {
            get {
                return ResourceManager.GetString("Reporting_SideBySide_Header", resourceCulture);
            }
        }
        
        internal static string Reporting_SideBySide_Header_With_Transducer_Name {
            get {
                return ResourceManager.GetString("Reporting_SideBySide_Header_With_Transducer_Name", resourceCulture);
            }
        }
    }
}
