namespace QuareVel.ANNA.UserInterface.Resources
{
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using QuareVel.UserInterface.Contracts.Gui.Services.Theme;

    /// <summary>
    /// Exposes every icon and logo as a static property that reads from one shared ResourceManager.
    /// It implements the icon-pack service by replacing that manager. Because the backing field is
    /// static, calling Apply through any instance changes what every caller gets from the static
    /// properties. No property caches its result, so each read goes back to the manager active at
    /// that moment. Images fetched before Apply still hold the pack they came from.
    /// </summary>
    public class IconResources : IApplyApplicationIconPackService
    {
        /// <summary>
        /// Shared by all instances and all static properties. It starts null and is filled lazily
        /// by the ResourceManager getter or replaced by Apply.
        /// </summary>
        private static System.Resources.ResourceManager _resourceManager;

        /// <summary>
        /// Never assigned in this class, so it stays null. A null culture makes every GetObject
        /// call use the current UI culture of the calling thread for satellite lookup.
        /// </summary>
        private static System.Globalization.CultureInfo _resourceCulture;

        /// <summary>
        /// Advanced only hides the property from default IntelliSense listings; it changes nothing
        /// about access at runtime.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                // The default pack is built only when no manager is set. This also covers Apply
                // having been called with null: the next read rebuilds the default pack instead of
                // failing.
                if (object.ReferenceEquals(_resourceManager, null)) {
                    // The first argument is the base name of the embedded resources, and the type
                    // only selects the assembly to search. The base name alone decides which
                    // images load. A renamed resource file must be matched in this string, and the
                    // named type must stay in the assembly that embeds that file. Construction
                    // does not open the resources; if nothing matches, the first GetObject call
                    // throws MissingManifestResourceException.
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("QuareVel.ANNA.UserInterface.IconPacks.QuareVel.QuareVelIconPackResources", typeof(QuareVel.ANNA.UserInterface.IconPacks.Zalrorio.ZalrorioIconPackResources).Assembly);
                    // The field is set only after construction returns, so a throwing constructor
                    // leaves it null and the next read tries again.
                    _resourceManager = temp;
                }
                // Returns whatever Apply last set, or the default pack. Callers get the same
                // object until Apply runs again.
                return _resourceManager;
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap About
        {
            get
            {
                // The key must match an entry name in whichever pack is active, and the lookup is
                // case-sensitive. It is not tied to the property name. A pack without this entry
                // makes GetObject return null.
                object obj = ResourceManager.GetObject("About", _resourceCulture);

                // A null from a missing entry casts to null without throwing, so callers must cope
                // with a null image. An entry of another type, such as an Icon, throws
                // InvalidCastException here. Every Bitmap property below follows this same
                // pattern.
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_Config
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_Config", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_dot_Black
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_dot_Black", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_dot_Red
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_dot_Red", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_dot_White
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_dot_White", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_New
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_Ohm_Green
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_Ohm_Green", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_Ohm_Red
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_Ohm_Red", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ASSR_Config
        {
            get
            {
                object obj = ResourceManager.GetObject("ASSR_Config", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ASSR_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("ASSR_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ASSR_New
        {
            get
            {
                object obj = ResourceManager.GetObject("ASSR_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap aEPS_Config
        {
            get
            {
                object obj = ResourceManager.GetObject("aEPS_Config", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap aEPS_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("aEPS_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap aEPS_New
        {
            get
            {
                object obj = ResourceManager.GetObject("aEPS_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ABR_Ohm_Yellow
        {
            get
            {
                object obj = ResourceManager.GetObject("ABR_Ohm_Yellow", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap age_48
        {
            get
            {
                object obj = ResourceManager.GetObject("age_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Audit_Trail
        {
            get
            {
                object obj = ResourceManager.GetObject("Audit_Trail", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Back
        {
            get
            {
                object obj = ResourceManager.GetObject("Back", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap cancel_48
        {
            get
            {
                object obj = ResourceManager.GetObject("cancel_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap charge_battery_128
        {
            get
            {
                // The 32, 64 and 128 variants are separate entries looked up by name. Nothing here
                // scales one size into another, so a pack must supply every size that is
                // requested.
                object obj = ResourceManager.GetObject("charge_battery_128", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap charge_battery_32
        {
            get
            {
                object obj = ResourceManager.GetObject("charge_battery_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap charge_battery_64
        {
            get
            {
                object obj = ResourceManager.GetObject("charge_battery_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Check
        {
            get
            {
                object obj = ResourceManager.GetObject("Check", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Comments
        {
            get
            {
                object obj = ResourceManager.GetObject("Comments", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Comments_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Comments_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Comments_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Comments_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Comments_Manage
        {
            get
            {
                object obj = ResourceManager.GetObject("Comments_Manage", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Comments_New
        {
            get
            {
                object obj = ResourceManager.GetObject("Comments_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap CompanyLogoZalrorio
        {
            get
            {
                // The key is fixed. A pack with different branding must still store its logo under
                // this name for this property to return an image.
                object obj = ResourceManager.GetObject("CompanyLogoZalrorio", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap data_backup_64
        {
            get
            {
                object obj = ResourceManager.GetObject("data_backup_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Exchange
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Exchange", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Exchange_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Exchange_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Exchange_Favorite
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Exchange_Favorite", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Exchange_Favorite_Disabled
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Exchange_Favorite_Disabled", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Exchange_New
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Exchange_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Exchange_Play
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Exchange_Play", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Export
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Export", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Import
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Import", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Inst_Export
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Inst_Export", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Data_Inst_Import
        {
            get
            {
                object obj = ResourceManager.GetObject("Data_Inst_Import", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_48
        {
            get
            {
                object obj = ResourceManager.GetObject("download_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap download_encrypted_48
        {
            get
            {
                object obj = ResourceManager.GetObject("download_encrypted_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap DPOAE_Config
        {
            get
            {
                object obj = ResourceManager.GetObject("DPOAE_Config", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap DPOAE_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("DPOAE_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap DPOAE_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("DPOAE_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap DPOAE_New
        {
            get
            {
                object obj = ResourceManager.GetObject("DPOAE_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Ear_Left
        {
            get
            {
                object obj = ResourceManager.GetObject("Ear_Left", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Ear_Right
        {
            get
            {
                object obj = ResourceManager.GetObject("Ear_Right", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap electronics_128
        {
            get
            {
                // The 26, 32, 64 and 128 sizes are independent keys, each of which a pack must
                // provide on its own.
                object obj = ResourceManager.GetObject("electronics_128", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap electronics_26
        {
            get
            {
                object obj = ResourceManager.GetObject("electronics_26", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap electronics_32
        {
            get
            {
                object obj = ResourceManager.GetObject("electronics_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap electronics_64
        {
            get
            {
                object obj = ResourceManager.GetObject("electronics_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap empty_battery_128
        {
            get
            {
                object obj = ResourceManager.GetObject("empty_battery_128", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap empty_battery_32
        {
            get
            {
                object obj = ResourceManager.GetObject("empty_battery_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap empty_battery_64
        {
            get
            {
                object obj = ResourceManager.GetObject("empty_battery_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap empty_flag_24
        {
            get
            {
                object obj = ResourceManager.GetObject("empty_flag_24", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap error
        {
            get
            {
                object obj = ResourceManager.GetObject("error", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Facility_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Facility_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Facility_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Facility_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Facility_Manage
        {
            get
            {
                object obj = ResourceManager.GetObject("Facility_Manage", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Facility_New
        {
            get
            {
                object obj = ResourceManager.GetObject("Facility_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap filled_flag_24
        {
            get
            {
                object obj = ResourceManager.GetObject("filled_flag_24", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap FirmwarePackage
        {
            get
            {
                object obj = ResourceManager.GetObject("FirmwarePackage", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap FirmwarePackage2
        {
            get
            {
                object obj = ResourceManager.GetObject("FirmwarePackage2", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Flag_Green_32
        {
            get
            {
                // Each flag colour and each transition image is a separate key. A pack must hold
                // all of them for every flag property to return an image.
                object obj = ResourceManager.GetObject("Flag_Green_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Flag_Green_To_Yellow_32
        {
            get
            {
                object obj = ResourceManager.GetObject("Flag_Green_To_Yellow_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Flag_Yellow_32
        {
            get
            {
                object obj = ResourceManager.GetObject("Flag_Yellow_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Flag_Yellow_To_Green_32
        {
            get
            {
                object obj = ResourceManager.GetObject("Flag_Yellow_To_Green_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap flash_deserialized_sucessfully
        {
            get
            {
                object obj = ResourceManager.GetObject("flash_deserialized_sucessfully", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap full_battery_128
        {
            get
            {
                object obj = ResourceManager.GetObject("full_battery_128", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap full_battery_32
        {
            get
            {
                object obj = ResourceManager.GetObject("full_battery_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap power_plug_64
        {
            get
            {
                object obj = ResourceManager.GetObject("power_plug_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }


        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap full_battery_64
        {
            get
            {
                object obj = ResourceManager.GetObject("full_battery_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Get_Probe_Data
        {
            get
            {
                object obj = ResourceManager.GetObject("Get_Probe_Data", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap GN_MandatoryField
        {
            get
            {
                object obj = ResourceManager.GetObject("GN_MandatoryField", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap green_flag_24
        {
            get
            {
                object obj = ResourceManager.GetObject("green_flag_24", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Help
        {
            get
            {
                object obj = ResourceManager.GetObject("Help", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap high_battery_128
        {
            get
            {
                object obj = ResourceManager.GetObject("high_battery_128", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap high_battery_32
        {
            get
            {
                object obj = ResourceManager.GetObject("high_battery_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap high_battery_64
        {
            get
            {
                object obj = ResourceManager.GetObject("high_battery_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap highspeed
        {
            get
            {
                object obj = ResourceManager.GetObject("highspeed", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap History
        {
            get
            {
                // History and History_32 are distinct entries, and neither one falls back to the
                // other.
                object obj = ResourceManager.GetObject("History", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap History_32
        {
            get
            {
                object obj = ResourceManager.GetObject("History_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap History_Delete_32
        {
            get
            {
                object obj = ResourceManager.GetObject("History_Delete_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap History_Plus_32
        {
            get
            {
                object obj = ResourceManager.GetObject("History_Plus_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap History_Risk
        {
            get
            {
                object obj = ResourceManager.GetObject("History_Risk", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Home
        {
            get
            {
                object obj = ResourceManager.GetObject("Home", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ImgRefresh_48
        {
            get
            {
                object obj = ResourceManager.GetObject("ImgRefresh_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ImgRefreshBlack_48
        {
            get
            {
                object obj = ResourceManager.GetObject("ImgRefreshBlack_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ImgRefreshGreen_48
        {
            get
            {
                object obj = ResourceManager.GetObject("ImgRefreshGreen_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Lens
        {
            get
            {
                object obj = ResourceManager.GetObject("Lens", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap info_48
        {
            get
            {
                object obj = ResourceManager.GetObject("info_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap information_32
        {
            get
            {
                // The key uses a hyphen where the property name has an underscore, because a
                // hyphen is not allowed in a C# identifier. Renaming the property must leave this
                // string as it is. This entry is also separate from info_48 above.
                object obj = ResourceManager.GetObject("information-32", _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Instrument_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Instrument_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Instrument_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Instrument_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Instrument_Manage
        {
            get
            {
                object obj = ResourceManager.GetObject("Instrument_Manage", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Instrument_New
        {
            get
            {
                object obj = ResourceManager.GetObject("Instrument_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Instrument_Solo_32x32
        {
            get
            {
                object obj = ResourceManager.GetObject("Instrument_Solo_32x32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Instrument_Solo_64x64
        {
            get
            {
                object obj = ResourceManager.GetObject("Instrument_Solo_64x64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Instrument_Sync
        {
            get
            {
                object obj = ResourceManager.GetObject("Instrument_Sync", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap key_48
        {
            get
            {
                object obj = ResourceManager.GetObject("key_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap lightning_bolt_48
        {
            get
            {
                // Looked up independently of the Lightning entry further down; the two keys do not
                // share an image.
                object obj = ResourceManager.GetObject("lightning_bolt_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap link
        {
            get
            {
                object obj = ResourceManager.GetObject("link", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap LinkSequence
        {
            get
            {
                object obj = ResourceManager.GetObject("LinkSequence", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Location_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Location_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Location_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Location_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Location_Manage
        {
            get
            {
                object obj = ResourceManager.GetObject("Location_Manage", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Location_New
        {
            get
            {
                object obj = ResourceManager.GetObject("Location_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Login_Lock
        {
            get
            {
                object obj = ResourceManager.GetObject("Login_Lock", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Login_Person
        {
            get
            {
                object obj = ResourceManager.GetObject("Login_Person", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap low_battery_128
        {
            get
            {
                object obj = ResourceManager.GetObject("low_battery_128", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap low_battery_32
        {
            get
            {
                object obj = ResourceManager.GetObject("low_battery_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap low_battery_64
        {
            get
            {
                object obj = ResourceManager.GetObject("low_battery_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Mandatory_Arrow
        {
            get
            {
                object obj = ResourceManager.GetObject("Mandatory_Arrow", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Manufacturer
        {
            get
            {
                object obj = ResourceManager.GetObject("Manufacturer", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap medium_battery_128
        {
            get
            {
                object obj = ResourceManager.GetObject("medium_battery_128", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap medium_battery_32
        {
            get
            {
                object obj = ResourceManager.GetObject("medium_battery_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap medium_battery_64
        {
            get
            {
                object obj = ResourceManager.GetObject("medium_battery_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Menu
        {
            get
            {
                object obj = ResourceManager.GetObject("Menu", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap message
        {
            get
            {
                object obj = ResourceManager.GetObject("message", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon Zalrorio
        {
            get
            {
                // This entry is read as an Icon, not a Bitmap. Every pack must store it in that
                // form.
                object obj = ResourceManager.GetObject("Zalrorio", _resourceCulture);

                // If a pack stores a Bitmap under this name, this cast throws
                // InvalidCastException. A missing entry yields null.
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZalrorioLogoWhiteN
        {
            get
            {
                // As with the other logo, a pack must keep this exact key to replace the image.
                object obj = ResourceManager.GetObject("ZalrorioLogoWhiteN", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap new_48
        {
            get
            {
                object obj = ResourceManager.GetObject("new_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap normalspeed
        {
            get
            {
                object obj = ResourceManager.GetObject("normalspeed", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap notification_48
        {
            get
            {
                object obj = ResourceManager.GetObject("notification_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ok_48
        {
            get
            {
                object obj = ResourceManager.GetObject("ok_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap opened_folder_48
        {
            get
            {
                object obj = ResourceManager.GetObject("opened_folder_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon Jaltatec
        {
            get
            {
                object obj = ResourceManager.GetObject("Jaltatec", _resourceCulture);

                // Must be stored as an Icon in the active pack; any other stored type makes the
                // cast below throw.
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon NorriTia
        {
            get
            {
                object obj = ResourceManager.GetObject("NorriTia", _resourceCulture);

                // Icon cast: a Bitmap under this key throws, and a missing key returns null.
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Patient_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Patient_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Patient_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Patient_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Patient_Manage
        {
            get
            {
                object obj = ResourceManager.GetObject("Patient_Manage", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Patient_New
        {
            get
            {
                object obj = ResourceManager.GetObject("Patient_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Patient_Risk_Indicator_BW
        {
            get
            {
                object obj = ResourceManager.GetObject("Patient_Risk_Indicator_BW", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Patient_Risk_Indicator_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Patient_Risk_Indicator_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Patient32
        {
            get
            {
                object obj = ResourceManager.GetObject("Patient32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap PeakCounter
        {
            get
            {
                object obj = ResourceManager.GetObject("PeakCounter", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pick_file_24
        {
            get
            {
                object obj = ResourceManager.GetObject("pick_file_24", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pick_file_48
        {
            get
            {
                object obj = ResourceManager.GetObject("pick_file_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_ABR_Basic
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_ABR_Basic", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_ABR_Details
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_ABR_Details", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_All_Basic
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_All_Basic", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_All_Details
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_All_Details", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_DP_Basic
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_DP_Basic", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_DP_Details
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_DP_Details", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_Statistics
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_Statistics", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_TE_Basic
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_TE_Basic", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_TE_Details
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_TE_Details", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_Test
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_Test", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Print_UserStats
        {
            get
            {
                object obj = ResourceManager.GetObject("Print_UserStats", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Printer
        {
            get
            {
                object obj = ResourceManager.GetObject("Printer", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Profile_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Profile_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Profile_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Profile_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Profile_Manage
        {
            get
            {
                object obj = ResourceManager.GetObject("Profile_Manage", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Profile_Manage2
        {
            get
            {
                object obj = ResourceManager.GetObject("Profile_Manage2", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Profile_New
        {
            get
            {
                object obj = ResourceManager.GetObject("Profile_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Question_Dialogue
        {
            get
            {
                object obj = ResourceManager.GetObject("Question_Dialogue", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap questions_48
        {
            get
            {
                object obj = ResourceManager.GetObject("questions_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Radio1
        {
            get
            {
                object obj = ResourceManager.GetObject("Radio1", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Radio2
        {
            get
            {
                object obj = ResourceManager.GetObject("Radio2", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap reading_32
        {
            get
            {
                // The hyphen in the key differs from the underscore in the property name. The
                // string must match the entry, not the identifier.
                object obj = ResourceManager.GetObject("reading-32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap red_battery_32
        {
            get
            {
                object obj = ResourceManager.GetObject("red_battery_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Reset_Settings_32
        {
            get
            {
                object obj = ResourceManager.GetObject("Reset_Settings_32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Reset_Settings_64
        {
            get
            {
                object obj = ResourceManager.GetObject("Reset_Settings_64", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Revert
        {
            get
            {
                object obj = ResourceManager.GetObject("Revert", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk
        {
            get
            {
                object obj = ResourceManager.GetObject("Risk", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Risk_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Risk_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk_Indi_NO
        {
            get
            {
                object obj = ResourceManager.GetObject("Risk_Indi_NO", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk_Indi_U_N
        {
            get
            {
                object obj = ResourceManager.GetObject("Risk_Indi_U_N", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk_Indi_Unknown
        {
            get
            {
                object obj = ResourceManager.GetObject("Risk_Indi_Unknown", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk_Indi_YES
        {
            get
            {
                object obj = ResourceManager.GetObject("Risk_Indi_YES", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk_Manage
        {
            get
            {
                object obj = ResourceManager.GetObject("Risk_Manage", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk_New
        {
            get
            {
                object obj = ResourceManager.GetObject("Risk_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Risk_Patient
        {
            get
            {
                // Risk_Patient and RiskPatient are two separate keys. A pack needs both entries
                // for both properties to return images.
                object obj = ResourceManager.GetObject("Risk_Patient", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RiskPatient
        {
            get
            {
                object obj = ResourceManager.GetObject("RiskPatient", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Save
        {
            get
            {
                object obj = ResourceManager.GetObject("Save", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Save_to_file
        {
            get
            {
                object obj = ResourceManager.GetObject("Save_to_file", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap select_24
        {
            get
            {
                // The select images are keyed with hyphens. Each of the 24, 48 and 256 sizes is
                // its own entry.
                object obj = ResourceManager.GetObject("select-24", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap select_256
        {
            get
            {
                // Same hyphenated key form as select-24. Changing the separator here would break
                // the match with the stored entry.
                object obj = ResourceManager.GetObject("select-256", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap select_48
        {
            get
            {
                // Hyphenated key, as for the other select sizes.
                object obj = ResourceManager.GetObject("select-48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Send_Probe_data
        {
            get
            {
                object obj = ResourceManager.GetObject("Send_Probe_data", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Settings
        {
            get
            {
                object obj = ResourceManager.GetObject("Settings", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Settings2
        {
            get
            {
                object obj = ResourceManager.GetObject("Settings2", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Site_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Site_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Site_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Site_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Site_Manage
        {
            get
            {
                object obj = ResourceManager.GetObject("Site_Manage", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Site_New
        {
            get
            {
                object obj = ResourceManager.GetObject("Site_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap skip_48
        {
            get
            {
                object obj = ResourceManager.GetObject("skip_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap spy_48
        {
            get
            {
                object obj = ResourceManager.GetObject("spy_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Statistik32
        {
            get
            {
                object obj = ResourceManager.GetObject("Statistik32", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Status_Complete
        {
            get
            {
                object obj = ResourceManager.GetObject("Status_Complete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Status_Failed
        {
            get
            {
                object obj = ResourceManager.GetObject("Status_Failed", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap support_48
        {
            get
            {
                object obj = ResourceManager.GetObject("support_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Switch_User
        {
            get
            {
                object obj = ResourceManager.GetObject("Switch_User", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap TEOAE_Config
        {
            get
            {
                object obj = ResourceManager.GetObject("TEOAE_Config", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap TEOAE_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("TEOAE_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap TEOAE_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("TEOAE_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap TEOAE_New
        {
            get
            {
                object obj = ResourceManager.GetObject("TEOAE_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Test
        {
            get
            {
                object obj = ResourceManager.GetObject("Test", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Test_ClearResponse
        {
            get
            {
                object obj = ResourceManager.GetObject("Test_ClearResponse", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Test_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Test_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Test_Diagnosis
        {
            get
            {
                object obj = ResourceManager.GetObject("Test_Diagnosis", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Test_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Test_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Test_Incomplete
        {
            get
            {
                object obj = ResourceManager.GetObject("Test_Incomplete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Test_NoClearResponse
        {
            get
            {
                object obj = ResourceManager.GetObject("Test_NoClearResponse", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Undo
        {
            get
            {
                object obj = ResourceManager.GetObject("Undo", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap upload_48
        {
            get
            {
                object obj = ResourceManager.GetObject("upload_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap upload_encrypted_48
        {
            get
            {
                object obj = ResourceManager.GetObject("upload_encrypted_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap User_Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("User_Delete", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap User_Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("User_Edit", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap User_New
        {
            get
            {
                object obj = ResourceManager.GetObject("User_New", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap User_Unlock
        {
            get
            {
                object obj = ResourceManager.GetObject("User_Unlock", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap WorkListChangedManually
        {
            get
            {
                object obj = ResourceManager.GetObject("WorkListChangedManually", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap warning_48
        {
            get
            {
                object obj = ResourceManager.GetObject("warning_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap WorkList
        {
            get
            {
                object obj = ResourceManager.GetObject("WorkList", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap yellow_flag_24
        {
            get
            {
                object obj = ResourceManager.GetObject("yellow_flag_24", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap hourglass_48
        {
            get
            {
                object obj = ResourceManager.GetObject("hourglass_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap safe_48
        {
            get
            {
                object obj = ResourceManager.GetObject("safe_48", _resourceCulture);

                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static Bitmap Lightning
        {
            get
            {
                object obj = ResourceManager.GetObject("Lightning", _resourceCulture);

                // Bitmap here is System.Drawing.Bitmap through the using directive. It is the same
                // type as the fully qualified casts above.
                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static Bitmap tag_24
        {
            get
            {
                object obj = ResourceManager.GetObject("tag_24", _resourceCulture);

                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static Bitmap Lock_256
        {
            get
            {
                // The key starts in lowercase while the property name does not. ResourceManager
                // matching is case-sensitive unless IgnoreCase is set, so this string must follow
                // the stored entry name.
                object obj = ResourceManager.GetObject("lock_256", _resourceCulture);

                return ((Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static Bitmap PowerDown
        {
            get
            {
                object obj = ResourceManager.GetObject("PowerDown", _resourceCulture);

                return ((Bitmap)(obj));
            }
        }

        /// <inheritdoc/>
        public void Apply(ResourceManager resourceManager)
        {
            // Replaces the manager for every static property at once, and the argument is stored
            // as given with no check. The new manager must hold entries under the same keys and
            // types as the default pack. Any key it lacks makes the matching property return null,
            // and an Icon/Bitmap mismatch throws on the cast. Passing null resets to the default
            // pack on the next read. The replaced manager is not released here.
            _resourceManager = resourceManager;
        }
    }
}
