namespace QuareVel.PatientManagement.Model.RaceTypes {
    using System;

    /// <summary>
    ///   A strongly-typed resource class for the Australian race type names.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AustralianRaceTypeNames {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal AustralianRaceTypeNames() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("QuareVel.PatientManagement.Model.RaceTypes.AustralianRaceTypeNames", typeof(AustralianRaceTypeNames).Assembly);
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

        public static string Aboriginal {
            get {
                return ResourceManager.GetString("Aboriginal", resourceCulture);
            }
        }

        public static string TorresStraitIslander {
            get {
                return ResourceManager.GetString("TorresStraitIslander", resourceCulture);
            }
        }

        public static string AboriginalAndTorresStraitIslander {
            get {
                return ResourceManager.GetString("AboriginalAndTorresStraitIslander", resourceCulture);
            }
        }

        public static string NeitherAboriginalNorTorresStraitIslander {
            get {
                return ResourceManager.GetString("NeitherAboriginalNorTorresStraitIslander", resourceCulture);
            }
        }

        public static string NotStated {
            get {
                return ResourceManager.GetString("NotStated", resourceCulture);
            }
        }
    }
}
