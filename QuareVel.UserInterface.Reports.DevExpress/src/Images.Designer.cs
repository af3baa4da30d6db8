namespace QuareVel.UserInterface.Reports.DevExpress {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Images() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("QuareVel.UserInterface.Reports.DevExpress.Images", typeof(Images).Assembly);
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
        
        /// <summary>
        ///   The image is kept as its PNG bytes and decoded on each call.
        /// </summary>
        internal static System.Drawing.Bitmap QuareVelReportLogo {
            get {
                object obj = ResourceManager.GetObject("QuareVelReportLogo", resourceCulture);
                return new System.Drawing.Bitmap(new global::System.IO.MemoryStream((byte[])(obj)));
            }
        }
        
        /// <summary>
        ///   The image is kept as its PNG bytes and decoded on each call.
        /// </summary>
        internal static System.Drawing.Bitmap ZalrorioReportLogo {
            get {
                object obj = ResourceManager.GetObject("ZalrorioReportLogo", resourceCulture);
                return new System.Drawing.Bitmap(new global::System.IO.MemoryStream((byte[])(obj)));
            }
        }
    }
}
