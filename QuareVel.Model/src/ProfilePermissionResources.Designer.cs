namespace QuareVel {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ProfilePermissionResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProfilePermissionResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.ProfilePermissionResources", typeof(ProfilePermissionResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        ///   Recherche une chaîne localisée semblable à Display assets interactive reports.
        /// </summary>
        public static string ProfilePermission_0454AAB5_F713_4432_82E7_2CB15A06B95B_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_0454AAB5-F713-4432-82E7-2CB15A06B95B.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display assets interactive reports.
        /// </summary>
        public static string ProfilePermission_0454AAB5_F713_4432_82E7_2CB15A06B95B_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_0454AAB5-F713-4432-82E7-2CB15A06B95B.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete custom doseage alerts.
        /// </summary>
        public static string ProfilePermission_058A96DD_356B_4337_BEFF_390E6113A298_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_058A96DD-356B-4337-BEFF-390E6113A298.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete doseage alerts.
        /// </summary>
        public static string ProfilePermission_058A96DD_356B_4337_BEFF_390E6113A298_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_058A96DD-356B-4337-BEFF-390E6113A298.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display alert configurations.
        /// </summary>
        public static string ProfilePermission_0EA99B54_5303_482e_B120_39E2DBB2FD88_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_0EA99B54-5303-482e-B120-39E2DBB2FD88.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display alert configurations.
        /// </summary>
        public static string ProfilePermission_0EA99B54_5303_482e_B120_39E2DBB2FD88_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_0EA99B54-5303-482e-B120-39E2DBB2FD88.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on reconviguration requests.
        /// </summary>
        public static string ProfilePermission_103BEBDB_3CC5_432A_8BA2_D5B1E3DD06D6_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_103BEBDB-3CC5-432A-8BA2-D5B1E3DD06D6.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage asset reconfiguration requests.
        /// </summary>
        public static string ProfilePermission_103BEBDB_3CC5_432A_8BA2_D5B1E3DD06D6_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_103BEBDB-3CC5-432A-8BA2-D5B1E3DD06D6.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display procedures.
        /// </summary>
        public static string ProfilePermission_1513B40A_A7AF_4762_9AD2_E8EDCF158208_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_1513B40A-A7AF-4762-9AD2-E8EDCF158208.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on procedures.
        /// </summary>
        public static string ProfilePermission_1513B40A_A7AF_4762_9AD2_E8EDCF1582086_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_1513B40A-A7AF-4762-9AD2-E8EDCF1582086.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete emission thresholds.
        /// </summary>
        public static string ProfilePermission_16DD1F67_0117_4e88_BAF6_5E15009A134F_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_16DD1F67-0117-4e88-BAF6-5E15009A134F.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage 2D Dose Analytics alert thresholds.
        /// </summary>
        public static string ProfilePermission_16DD1F67_0117_4e88_BAF6_5E15009A134F_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_16DD1F67-0117-4e88-BAF6-5E15009A134F.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create or revoke manual overrides.
        /// </summary>
        public static string ProfilePermission_1A594128_5655_4d8b_98FC_036E614C5145_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_1A594128-5655-4d8b-98FC-036E614C5145.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage alert dispatch manual overrides.
        /// </summary>
        public static string ProfilePermission_1A594128_5655_4d8b_98FC_036E614C5145_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_1A594128-5655-4d8b-98FC-036E614C5145.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configure alert dispatch delivery methods.
        /// </summary>
        public static string ProfilePermission_1A67BDCD_A214_4238_AA4F_B291FDEA0A5A_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_1A67BDCD-A214-4238-AA4F-B291FDEA0A5A.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage alert dispatch delivery methods.
        /// </summary>
        public static string ProfilePermission_1A67BDCD_A214_4238_AA4F_B291FDEA0A5A_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_1A67BDCD-A214-4238-AA4F-B291FDEA0A5A.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics user notification records.
        /// </summary>
        public static string ProfilePermission_1C929520_8F36_39E1_B0AF_19FC70DCDA30_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_1C929520-8F36-39E1-B0AF-19FC70DCDA30.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics user notifications.
        /// </summary>
        public static string ProfilePermission_1C929520_8F36_39E1_B0AF_19FC70DCDA30_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_1C929520-8F36-39E1-B0AF-19FC70DCDA30.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics information on collected analytics.
        /// </summary>
        public static string ProfilePermission_1D7AE13E_2E9B_46FC_A7F3_35729F711CC5_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_1D7AE13E-2E9B-46FC-A7F3-35729F711CC5.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics analytics.
        /// </summary>
        public static string ProfilePermission_1D7AE13E_2E9B_46FC_A7F3_35729F711CC5_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_1D7AE13E-2E9B-46FC-A7F3-35729F711CC5.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display dose report.
        /// </summary>
        public static string ProfilePermission_1EEB95DC_6A1D_471d_A3F4_CF21B3214584_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_1EEB95DC-6A1D-471d-A3F4-CF21B3214584.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export dose report.
        /// </summary>
        public static string ProfilePermission_1EEB95DC_6A1D_471d_A3F4_CF21B3214584_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_1EEB95DC-6A1D-471d-A3F4-CF21B3214584.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on 2D Dose Analytics collected analytics.
        /// </summary>
        public static string ProfilePermission_21D20622_B87C_4948_B5BC_5CA795FB5224_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_21D20622-B87C-4948-B5BC-5CA795FB5224.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics analytics.
        /// </summary>
        public static string ProfilePermission_21D20622_B87C_4948_B5BC_5CA795FB5224_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_21D20622-B87C-4948-B5BC-5CA795FB5224.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete User Assets Access Grants  .
        /// </summary>
        public static string ProfilePermission_226FE84C_BCA6_4d59_9DC8_345785871B24_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_226FE84C-BCA6-4d59-9DC8-345785871B24.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage permissions granting users access to asset presets .
        /// </summary>
        public static string ProfilePermission_226FE84C_BCA6_4d59_9DC8_345785871B24_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_226FE84C-BCA6-4d59-9DC8-345785871B24.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on observations.
        /// </summary>
        public static string ProfilePermission_26A81B1D_0CF6_4A39_B5A9_9F1D4BE4213C_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_26A81B1D-0CF6-4A39-B5A9-9F1D4BE4213C.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display observations.
        /// </summary>
        public static string ProfilePermission_26A81B1D_0CF6_4A39_B5A9_9F1D4BE4213C_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_26A81B1D-0CF6-4A39-B5A9-9F1D4BE4213C.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete downloadable assets.
        /// </summary>
        public static string ProfilePermission_294B10BD_C813_47A4_8F0A_159336A971C3_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_294B10BD-C813-47A4-8F0A-159336A971C3.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage downloadable assets.
        /// </summary>
        public static string ProfilePermission_294B10BD_C813_47A4_8F0A_159336A971C3_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_294B10BD-C813-47A4-8F0A-159336A971C3.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export calibration data (be careful).
        /// </summary>
        public static string ProfilePermission_2E990E14_AABE_3DF8_1FA9_9B05DBDDE490_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_2E990E14-AABE-3DF8-1FA9-9B05DBDDE490.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export calibration data.
        /// </summary>
        public static string ProfilePermission_2E990E14_AABE_3DF8_1FA9_9B05DBDDE490_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_2E990E14-AABE-3DF8-1FA9-9B05DBDDE490.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create or delete user activity changelogs.
        /// </summary>
        public static string ProfilePermission_322E47A8_B502_4535_966F_E08D6914C536_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_322E47A8-B502-4535-966F-E08D6914C536.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage activity integration.
        /// </summary>
        public static string ProfilePermission_322E47A8_B502_4535_966F_E08D6914C536_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_322E47A8-B502-4535-966F-E08D6914C536.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display IEC61217 validation test information.
        /// </summary>
        public static string ProfilePermission_32ADC3CB_5D02_458A_B659_ED351B210394_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_32ADC3CB-5D02-458A-B659-ED351B210394.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Procedure plan IEC61217 validation text.
        /// </summary>
        public static string ProfilePermission_32ADC3CB_5D02_458A_B659_ED351B210394_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_32ADC3CB-5D02-458A-B659-ED351B210394.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on QA machines.
        /// </summary>
        public static string ProfilePermission_39504454_6E14_4EB6_88AF_BEECCF7AED26_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_39504454-6E14-4EB6-88AF-BEECCF7AED26.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display QA machines.
        /// </summary>
        public static string ProfilePermission_39504454_6E14_4EB6_88AF_BEECCF7AED26_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_39504454-6E14-4EB6-88AF-BEECCF7AED26.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete legal agreements.
        /// </summary>
        public static string ProfilePermission_3AAE3BDD_F2A1_456b_B042_41F68A12C6CB_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_3AAE3BDD-F2A1-456b-B042-41F68A12C6CB.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage legal agreements.
        /// </summary>
        public static string ProfilePermission_3AAE3BDD_F2A1_456b_B042_41F68A12C6CB_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_3AAE3BDD-F2A1-456b-B042-41F68A12C6CB.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on 2D Dose Analytics alert dispatches.
        /// </summary>
        public static string ProfilePermission_3B3DD564_3A2B_4E47_8F36_25ACBD760547_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_3B3DD564-3A2B-4E47-8F36-25ACBD760547.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics alert dispatches.
        /// </summary>
        public static string ProfilePermission_3B3DD564_3A2B_4E47_8F36_25ACBD760547_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_3B3DD564-3A2B-4E47-8F36-25ACBD760547.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on 3D Dose Analytics recorded sessions.
        /// </summary>
        public static string ProfilePermission_3DB289B6_5D3F_4F00_B597_588529A72293_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_3DB289B6-5D3F-4F00-B597-588529A72293.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics recorded sessions.
        /// </summary>
        public static string ProfilePermission_3DB289B6_5D3F_4F00_B597_588529A72293_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_3DB289B6-5D3F-4F00-B597-588529A72293.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on 3D Dose Analytics duplications.
        /// </summary>
        public static string ProfilePermission_3EE48430_8256_41D7_B54C_7B4B50D1355B_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_3EE48430-8256-41D7-B54C-7B4B50D1355B.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics duplications.
        /// </summary>
        public static string ProfilePermission_3EE48430_8256_41D7_B54C_7B4B50D1355B_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_3EE48430-8256-41D7-B54C-7B4B50D1355B.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete bolus basis vectors.
        /// </summary>
        public static string ProfilePermission_412576B4_4628_40EE_85C3_AD466F2236F5_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_412576B4-4628-40EE-85C3-AD466F2236F5.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage bolus basis vectors.
        /// </summary>
        public static string ProfilePermission_412576B4_4628_40EE_85C3_AD466F2236F5_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_412576B4-4628-40EE-85C3-AD466F2236F5.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display the supported mlc model changelogs.
        /// </summary>
        public static string ProfilePermission_426FC7BC_4DAC_48BD_8B2A_20B8A95242D6_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_426FC7BC-4DAC-48BD-8B2A-20B8A95242D6.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage MLC model changelogs.
        /// </summary>
        public static string ProfilePermission_426FC7BC_4DAC_48BD_8B2A_20B8A95242D6_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_426FC7BC-4DAC-48BD-8B2A-20B8A95242D6.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete identifiable data storage (hipaa compliance).
        /// </summary>
        public static string ProfilePermission_460BE95C_DC78_473F_BCF8_6D91F21A17B6_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_460BE95C-DC78-473F-BCF8-6D91F21A17B6.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage identifiable data storage.
        /// </summary>
        public static string ProfilePermission_460BE95C_DC78_473F_BCF8_6D91F21A17B6_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_460BE95C-DC78-473F-BCF8-6D91F21A17B6.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on procedure plans.
        /// </summary>
        public static string ProfilePermission_482C1981_94DC_4c5c_B425_D13DF14EF7CA_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_482C1981-94DC-4c5c-B425-D13DF14EF7CA.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display procedure plans.
        /// </summary>
        public static string ProfilePermission_482C1981_94DC_4c5c_B425_D13DF14EF7CA_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_482C1981-94DC-4c5c-B425-D13DF14EF7CA.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display MLC model changelogs.
        /// </summary>
        public static string ProfilePermission_486BEA8A_EE94_4610_AB58_3E70BFA12BC9_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_486BEA8A-EE94-4610-AB58-3E70BFA12BC9.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display MLC model changelogs.
        /// </summary>
        public static string ProfilePermission_486BEA8A_EE94_4610_AB58_3E70BFA12BC9_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_486BEA8A-EE94-4610-AB58-3E70BFA12BC9.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display historical delivery information.
        /// </summary>
        public static string ProfilePermission_4A0091F3_5A2A_409D_93BA_1A83E5C0580E_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_4A0091F3-5A2A-409D-93BA-1A83E5C0580E.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display historical deliveries.
        /// </summary>
        public static string ProfilePermission_4A0091F3_5A2A_409D_93BA_1A83E5C0580E_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_4A0091F3-5A2A-409D-93BA-1A83E5C0580E.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on 3D Dose Analytics alert dispatch user notification records.
        /// </summary>
        public static string ProfilePermission_4C51DAF7_80C6_45EF_B20D_F9AA0C581A77_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_4C51DAF7-80C6-45EF-B20D-F9AA0C581A77.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics alert dispatch user notification records.
        /// </summary>
        public static string ProfilePermission_4C51DAF7_80C6_45EF_B20D_F9AA0C581A77_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_4C51DAF7-80C6-45EF-B20D-F9AA0C581A77.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete user documents.
        /// </summary>
        public static string ProfilePermission_51AD22BD_2512_49e7_A9C0_6EE58E6EBFB9_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_51AD22BD-2512-49e7-A9C0-6EE58E6EBFB9.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage user documents.
        /// </summary>
        public static string ProfilePermission_51AD22BD_2512_49e7_A9C0_6EE58E6EBFB9_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_51AD22BD-2512-49e7-A9C0-6EE58E6EBFB9.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on legacy deliveries.
        /// </summary>
        public static string ProfilePermission_540FDECA_766A_44C9_87FD_7DF29F954DA3_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_540FDECA-766A-44C9-87FD-7DF29F954DA3.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display legacy deliveries.
        /// </summary>
        public static string ProfilePermission_540FDECA_766A_44C9_87FD_7DF29F954DA3_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_540FDECA-766A-44C9-87FD-7DF29F954DA3.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on users with granted access to identified patient information.
        /// </summary>
        public static string ProfilePermission_5ACCBBB2_E7F7_440C_BA64_866D739FCCBC_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_5ACCBBB2-E7F7-440C-BA64-866D739FCCBC.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display users with granted patient access.
        /// </summary>
        public static string ProfilePermission_5ACCBBB2_E7F7_440C_BA64_866D739FCCBC_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_5ACCBBB2-E7F7-440C-BA64-866D739FCCBC.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display observations assigned to medical exam procedures or control procedures.
        /// </summary>
        public static string ProfilePermission_6573AC5C_EDE8_4E30_A6AF_59C90540F94D_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_6573AC5C-EDE8-4E30-A6AF-59C90540F94D.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display planned observations.
        /// </summary>
        public static string ProfilePermission_6573AC5C_EDE8_4E30_A6AF_59C90540F94D_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_6573AC5C-EDE8-4E30-A6AF-59C90540F94D.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on 2D Dose Analytics configuration.
        /// </summary>
        public static string ProfilePermission_6FC3A57D_6DB9_462D_AE14_EFB8195A1964_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_6FC3A57D-6DB9-462D-AE14-EFB8195A1964.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics configuration.
        /// </summary>
        public static string ProfilePermission_6FC3A57D_6DB9_462D_AE14_EFB8195A1964_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_6FC3A57D-6DB9-462D-AE14-EFB8195A1964.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics detections.
        /// </summary>
        public static string ProfilePermission_70408fad_0a8f_4373_a66d_be4c16e2ccaa_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_70408fad-0a8f-4373-a66d-be4c16e2ccaa.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics detections.
        /// </summary>
        public static string ProfilePermission_70408fad_0a8f_4373_a66d_be4c16e2ccaa_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_70408fad-0a8f-4373-a66d-be4c16e2ccaa.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on authenticated sessions.
        /// </summary>
        public static string ProfilePermission_733F6A4A_14DF_476A_838E_E7E78F767578_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_733F6A4A-14DF-476A-838E-E7E78F767578.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display authenticated sessions.
        /// </summary>
        public static string ProfilePermission_733F6A4A_14DF_476A_838E_E7E78F767578_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_733F6A4A-14DF-476A-838E-E7E78F767578.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on delivery assets.
        /// </summary>
        public static string ProfilePermission_7774C2B1_48DD_3687_8FAF_71FB3C434321_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_7774C2B1-48DD-3687-8FAF-71FB3C434321.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display delivery assets.
        /// </summary>
        public static string ProfilePermission_7774C2B1_48DD_3687_8FAF_71FB3C434321_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_7774C2B1-48DD-3687-8FAF-71FB3C434321.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete user activation.
        /// </summary>
        public static string ProfilePermission_83EC6F27_0A70_41ec_BD0E_5B0289F73D34_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_83EC6F27-0A70-41ec-BD0E-5B0289F73D34.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage user activation.
        /// </summary>
        public static string ProfilePermission_83EC6F27_0A70_41ec_BD0E_5B0289F73D34_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_83EC6F27-0A70-41ec-BD0E-5B0289F73D34.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics user notification records.
        /// </summary>
        public static string ProfilePermission_868F7384_82A2_4210_90DD_B602C93ADC66_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_868F7384-82A2-4210-90DD-B602C93ADC66.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics user notification records.
        /// </summary>
        public static string ProfilePermission_868F7384_82A2_4210_90DD_B602C93ADC66_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_868F7384-82A2-4210-90DD-B602C93ADC66.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete care clinic information.
        /// </summary>
        public static string ProfilePermission_880BE1E3_093E_4662_822C_84C5222DCBB0_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_880BE1E3-093E-4662-822C-84C5222DCBB0.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage care clinics.
        /// </summary>
        public static string ProfilePermission_880BE1E3_093E_4662_822C_84C5222DCBB0_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_880BE1E3-093E-4662-822C-84C5222DCBB0.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete medical exam procedures.
        /// </summary>
        public static string ProfilePermission_884D720F_54BF_41dc_BFD1_7D72AD57710A_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_884D720F-54BF-41dc-BFD1-7D72AD57710A.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage medical exam procedures.
        /// </summary>
        public static string ProfilePermission_884D720F_54BF_41dc_BFD1_7D72AD57710A_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_884D720F-54BF-41dc-BFD1-7D72AD57710A.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete 3D Dose Analytics.
        /// </summary>
        public static string ProfilePermission_88FB8CB2_AE3A_4142_BE50_7127E5AC0BCF_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_88FB8CB2-AE3A-4142-BE50-7127E5AC0BCF.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage 3D Dose Analytics.
        /// </summary>
        public static string ProfilePermission_88FB8CB2_AE3A_4142_BE50_7127E5AC0BCF_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_88FB8CB2-AE3A-4142-BE50-7127E5AC0BCF.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display the patient authentication code.
        /// </summary>
        public static string ProfilePermission_8D57A3BF_B08C_4617_8885_045A96F7E91D_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_8D57A3BF-B08C-4617-8885-045A96F7E91D.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display patient authentication codes.
        /// </summary>
        public static string ProfilePermission_8D57A3BF_B08C_4617_8885_045A96F7E91D_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_8D57A3BF-B08C-4617-8885-045A96F7E91D.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete 3D Dose Analytics user notifications.
        /// </summary>
        public static string ProfilePermission_90482128_10C8_45a2_AA33_84AD39BBF37B_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_90482128-10C8-45a2-AA33-84AD39BBF37B.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage 3D Dose Analytics user notifications.
        /// </summary>
        public static string ProfilePermission_90482128_10C8_45a2_AA33_84AD39BBF37B_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_90482128-10C8-45a2-AA33-84AD39BBF37B.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display the supported authentication resources.
        /// </summary>
        public static string ProfilePermission_93098869_56EF_4C08_AB84_1D29299C1A41_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_93098869-56EF-4C08-AB84-1D29299C1A41.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display the supported authentication resources.
        /// </summary>
        public static string ProfilePermission_93098869_56EF_4C08_AB84_1D29299C1A41_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_93098869-56EF-4C08-AB84-1D29299C1A41.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display the supported treatment machine changelogs.
        /// </summary>
        public static string ProfilePermission_936CF4BB_EF6D_430E_9AC1_608B51A74A8B_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_936CF4BB-EF6D-430E-9AC1-608B51A74A8B.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display treatment machine information.
        /// </summary>
        public static string ProfilePermission_936CF4BB_EF6D_430E_9AC1_608B51A74A8B_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_936CF4BB-EF6D-430E-9AC1-608B51A74A8B.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on Clarity assets.
        /// </summary>
        public static string ProfilePermission_991D165C_A702_4729_8B30_5898E3CEAB2B_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_991D165C-A702-4729-8B30-5898E3CEAB2B.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Clarity assets.
        /// </summary>
        public static string ProfilePermission_991D165C_A702_4729_8B30_5898E3CEAB2B_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_991D165C-A702-4729-8B30-5898E3CEAB2B.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics exclusion zone master parameters.
        /// </summary>
        public static string ProfilePermission_9C2874CB_2529_4fc9_8144_AF69BD526161_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_9C2874CB-2529-4fc9-8144-AF69BD526161.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics exclusion zone master parameters.
        /// </summary>
        public static string ProfilePermission_9C2874CB_2529_4fc9_8144_AF69BD526161_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_9C2874CB-2529-4fc9-8144-AF69BD526161.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete javascript code repositories.
        /// </summary>
        public static string ProfilePermission_A216402B_47B1_4791_823F_7FD44EEF7BD4_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_A216402B-47B1-4791-823F-7FD44EEF7BD4.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage javascript code repositories.
        /// </summary>
        public static string ProfilePermission_A216402B_47B1_4791_823F_7FD44EEF7BD4_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_A216402B-47B1-4791-823F-7FD44EEF7BD4.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on radiation detections.
        /// </summary>
        public static string ProfilePermission_A47E7AAE_A2CF_446E_A5B5_55D67A8437FD_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_A47E7AAE-A2CF-446E-A5B5-55D67A8437FD.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display radiation detections.
        /// </summary>
        public static string ProfilePermission_A47E7AAE_A2CF_446E_A5B5_55D67A8437FD_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_A47E7AAE-A2CF-446E-A5B5-55D67A8437FD.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete javascript code repository links.
        /// </summary>
        public static string ProfilePermission_A5F09172_4319_4B29_9FF0_D47D1F9B3A1B_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_A5F09172-4319-4B29-9FF0-D47D1F9B3A1B.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage javascript repository links.
        /// </summary>
        public static string ProfilePermission_A5F09172_4319_4B29_9FF0_D47D1F9B3A1B_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_A5F09172-4319-4B29-9FF0-D47D1F9B3A1B.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on observation assets.
        /// </summary>
        public static string ProfilePermission_A63DB649_5EA5_461F_9395_C040104627C1_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_A63DB649-5EA5-461F-9395-C040104627C1.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display observation assets.
        /// </summary>
        public static string ProfilePermission_A63DB649_5EA5_461F_9395_C040104627C1_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_A63DB649-5EA5-461F-9395-C040104627C1.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on reconfiguration assets.
        /// </summary>
        public static string ProfilePermission_A7412E8A_D05E_4755_B744_74CB6F764B80_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_A7412E8A-D05E-4755-B744-74CB6F764B80.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display reconfiguration assets.
        /// </summary>
        public static string ProfilePermission_A7412E8A_D05E_4755_B744_74CB6F764B80_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_A7412E8A-D05E-4755-B744-74CB6F764B80.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display care facility 2d Dose Analytics notification destinations.
        /// </summary>
        public static string ProfilePermission_AAF8FAE9_0FC8_401f_B5D8_B23533D13AAE_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_AAF8FAE9-0FC8-401f-B5D8-B23533D13AAE.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics notification destinations .
        /// </summary>
        public static string ProfilePermission_AAF8FAE9_0FC8_401f_B5D8_B23533D13AAE_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_AAF8FAE9-0FC8-401f-B5D8-B23533D13AAE.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display the supported linear accelerator software changelogs.
        /// </summary>
        public static string ProfilePermission_AE0CC3B9_D4DF_498A_8E7C_4EF3254E79BE_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_AE0CC3B9-D4DF-498A-8E7C-4EF3254E79BE.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display linear accelerator software changelogs.
        /// </summary>
        public static string ProfilePermission_AE0CC3B9_D4DF_498A_8E7C_4EF3254E79BE_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_AE0CC3B9-D4DF-498A-8E7C-4EF3254E79BE.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display the linear accelerator software information tables.
        /// </summary>
        public static string ProfilePermission_AE45B6B7_E04E_4A8A_BE5E_A8258EB67646_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_AE45B6B7-E04E-4A8A-BE5E-A8258EB67646.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display linear accelerator software information.
        /// </summary>
        public static string ProfilePermission_AE45B6B7_E04E_4A8A_BE5E_A8258EB67646_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_AE45B6B7-E04E-4A8A-BE5E-A8258EB67646.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete menu item permissions.
        /// </summary>
        public static string ProfilePermission_b096ce4b_f0ef_425d_bfd8_2d3dd28e7881_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_b096ce4b-f0ef-425d-bfd8-2d3dd28e7881.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage menu item permissions.
        /// </summary>
        public static string ProfilePermission_b096ce4b_f0ef_425d_bfd8_2d3dd28e7881_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_b096ce4b-f0ef-425d-bfd8-2d3dd28e7881.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics alert configurations.
        /// </summary>
        public static string ProfilePermission_B1FD123F_B737_4317_968B_CA73AF20FBF1_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_B1FD123F-B737-4317-968B-CA73AF20FBF1.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics alert configurations.
        /// </summary>
        public static string ProfilePermission_B1FD123F_B737_4317_968B_CA73AF20FBF1_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_B1FD123F-B737-4317-968B-CA73AF20FBF1.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete observation orientation post transforms.
        /// </summary>
        public static string ProfilePermission_b3ee7aad_5707_4645_a55f_ef16ce28dec1_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_b3ee7aad-5707-4645-a55f-ef16ce28dec1.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage observation orientation post transforms.
        /// </summary>
        public static string ProfilePermission_b3ee7aad_5707_4645_a55f_ef16ce28dec1_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_b3ee7aad-5707-4645-a55f-ef16ce28dec1.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display security agreement version endpoints.
        /// </summary>
        public static string ProfilePermission_B6F29FB1_1AC6_4C39_B1CB_D8F0CA2EB868_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_B6F29FB1-1AC6-4C39-B1CB-D8F0CA2EB868.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display current legal agreement.
        /// </summary>
        public static string ProfilePermission_B6F29FB1_1AC6_4C39_B1CB_D8F0CA2EB868_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_B6F29FB1-1AC6-4C39-B1CB-D8F0CA2EB868.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start or revoke treatment delivery sessions.
        /// </summary>
        public static string ProfilePermission_BABBAB6E_2E3A_4f6f_A48F_9AD2E44D9795_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_BABBAB6E-2E3A-4f6f-A48F-9AD2E44D9795.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage treatment delivery sessions.
        /// </summary>
        public static string ProfilePermission_BABBAB6E_2E3A_4f6f_A48F_9AD2E44D9795_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_BABBAB6E-2E3A-4f6f-A48F-9AD2E44D9795.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display asset changelog notes.
        /// </summary>
        public static string ProfilePermission_BB518A58_6549_4C04_BBA2_A800D3E05A16_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_BB518A58-6549-4C04-BBA2-A800D3E05A16.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display asset changelog notes.
        /// </summary>
        public static string ProfilePermission_BB518A58_6549_4C04_BBA2_A800D3E05A16_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_BB518A58-6549-4C04-BBA2-A800D3E05A16.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete user roles and feature access permissions.
        /// </summary>
        public static string ProfilePermission_BBB96902_EE62_44c7_ADD9_045B2DA35C73_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_BBB96902-EE62-44c7-ADD9-045B2DA35C73.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage user roles and feature access permissions.
        /// </summary>
        public static string ProfilePermission_BBB96902_EE62_44c7_ADD9_045B2DA35C73_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_BBB96902-EE62-44c7-ADD9-045B2DA35C73.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display the downloaded changelogs.
        /// </summary>
        public static string ProfilePermission_BC6434E6_D4B4_425f_89C3_CA7C14CF477E_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_BC6434E6-D4B4-425f-89C3-CA7C14CF477E.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display downloaded changelogs.
        /// </summary>
        public static string ProfilePermission_BC6434E6_D4B4_425f_89C3_CA7C14CF477E_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_BC6434E6-D4B4-425f-89C3-CA7C14CF477E.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on legal agreement version endpoints.
        /// </summary>
        public static string ProfilePermission_C63776B1_4CCC_4B00_ADDC_6CBB53FEA6D1_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_C63776B1-4CCC-4B00-ADDC-6CBB53FEA6D1.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display security agreement version endpoints.
        /// </summary>
        public static string ProfilePermission_C63776B1_4CCC_4B00_ADDC_6CBB53FEA6D1_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_C63776B1-4CCC-4B00-ADDC-6CBB53FEA6D1.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete observation orientation conversions.
        /// </summary>
        public static string ProfilePermission_C7C2F750_58B4_486A_B23D_4AB8485E75C9_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_C7C2F750-58B4-486A-B23D-4AB8485E75C9.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage observation orientation conversions.
        /// </summary>
        public static string ProfilePermission_C7C2F750_58B4_486A_B23D_4AB8485E75C9_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_C7C2F750-58B4-486A-B23D-4AB8485E75C9.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics detected alerts.
        /// </summary>
        public static string ProfilePermission_CDE1F9CA_BA5E_45F2_A575_CF7160811A76_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_CDE1F9CA-BA5E-45F2-A575-CF7160811A76.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics detected alerts.
        /// </summary>
        public static string ProfilePermission_CDE1F9CA_BA5E_45F2_A575_CF7160811A76_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_CDE1F9CA-BA5E-45F2-A575-CF7160811A76.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Started patients.
        /// </summary>
        public static string ProfilePermission_D1BC7BC8_835B_39D1_70A2_2D7A71B78655_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_D1BC7BC8-835B-39D1-70A2-2D7A71B78655.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à User session patients.
        /// </summary>
        public static string ProfilePermission_D1BC7BC8_835B_39D1_70A2_2D7A71B78655_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_D1BC7BC8-835B-39D1-70A2-2D7A71B78655.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete emission vectors.
        /// </summary>
        public static string ProfilePermission_DA2FE497_048A_4C32_B94C_3437B207D524_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_DA2FE497-048A-4C32-B94C-3437B207D524.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage emission vectors.
        /// </summary>
        public static string ProfilePermission_DA2FE497_048A_4C32_B94C_3437B207D524_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_DA2FE497-048A-4C32-B94C-3437B207D524.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on user sessions.
        /// </summary>
        public static string ProfilePermission_DD30B85E_4877_4293_8D1D_59F00EF03256_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_DD30B85E-4877-4293-8D1D-59F00EF03256.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display user sessions.
        /// </summary>
        public static string ProfilePermission_DD30B85E_4877_4293_8D1D_59F00EF03256_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_DD30B85E-4877-4293-8D1D-59F00EF03256.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify or delete asset conversion routes.
        /// </summary>
        public static string ProfilePermission_E22A5841_0D75_4192_9F51_CF07074F65F4_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_E22A5841-0D75-4192-9F51-CF07074F65F4.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage asset conversion routes.
        /// </summary>
        public static string ProfilePermission_E22A5841_0D75_4192_9F51_CF07074F65F4_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_E22A5841-0D75-4192-9F51-CF07074F65F4.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics information on collected analytics.
        /// </summary>
        public static string ProfilePermission_E4AEADFD_0717_4250_B77B_8CA134B43AB2_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_E4AEADFD-0717-4250-B77B-8CA134B43AB2.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics analytics.
        /// </summary>
        public static string ProfilePermission_E4AEADFD_0717_4250_B77B_8CA134B43AB2_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_E4AEADFD-0717-4250-B77B-8CA134B43AB2.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete treatment delivery session controls.
        /// </summary>
        public static string ProfilePermission_E6035BCB_9194_4501_9BD4_29F83489B1F3_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_E6035BCB-9194-4501-9BD4-29F83489B1F3.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage treatment delivery session controls.
        /// </summary>
        public static string ProfilePermission_E6035BCB_9194_4501_9BD4_29F83489B1F3_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_E6035BCB-9194-4501-9BD4-29F83489B1F3.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete mlc model changelog notes.
        /// </summary>
        public static string ProfilePermission_E7390683_0C17_4929_9C88_E6EE45607371_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_E7390683-0C17-4929-9C88-E6EE45607371.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage MLC model changelog notes.
        /// </summary>
        public static string ProfilePermission_E7390683_0C17_4929_9C88_E6EE45607371_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_E7390683-0C17-4929-9C88-E6EE45607371.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete dose measurement delay domains.
        /// </summary>
        public static string ProfilePermission_E7EC1F23_0E0D_49B7_86F9_64930A69C2E4_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_E7EC1F23-0E0D-49B7-86F9-64930A69C2E4.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage dose measurement deley domains.
        /// </summary>
        public static string ProfilePermission_E7EC1F23_0E0D_49B7_86F9_64930A69C2E4_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_E7EC1F23-0E0D-49B7-86F9-64930A69C2E4.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete patient authentication sessions.
        /// </summary>
        public static string ProfilePermission_EC8D5E3D_5478_4064_90A7_52637E8AC08D_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_EC8D5E3D-5478-4064-90A7-52637E8AC08D.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage patient sessions.
        /// </summary>
        public static string ProfilePermission_EC8D5E3D_5478_4064_90A7_52637E8AC08D_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_EC8D5E3D-5478-4064-90A7-52637E8AC08D.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display the supported imager changelogs.
        /// </summary>
        public static string ProfilePermission_ECB4F3DA_C08B_4930_B621_1997A0FEC0C3_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_ECB4F3DA-C08B-4930-B621-1997A0FEC0C3.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display imager changelogs.
        /// </summary>
        public static string ProfilePermission_ECB4F3DA_C08B_4930_B621_1997A0FEC0C3_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_ECB4F3DA-C08B-4930-B621-1997A0FEC0C3.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on interactive reports (2D records from the field).
        /// </summary>
        public static string ProfilePermission_EF91C120_55E5_44E1_831B_074B4D936156_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_EF91C120-55E5-44E1-831B-074B4D936156.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display interactive reports (2D records from the field).
        /// </summary>
        public static string ProfilePermission_EF91C120_55E5_44E1_831B_074B4D936156_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_EF91C120-55E5-44E1-831B-074B4D936156.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete user management or access permissions.
        /// </summary>
        public static string ProfilePermission_F0FC62ED_1B0E_4BE4_8F39_4F2EE800FC9D_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_F0FC62ED-1B0E-4BE4-8F39-4F2EE800FC9D.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage user management and related permissions  .
        /// </summary>
        public static string ProfilePermission_F0FC62ED_1B0E_4BE4_8F39_4F2EE800FC9D_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_F0FC62ED-1B0E-4BE4-8F39-4F2EE800FC9D.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics notification destinations.
        /// </summary>
        public static string ProfilePermission_f19e159c_a77c_4d8b_805b_f8a8089ff5d4_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_f19e159c-a77c-4d8b-805b-f8a8089ff5d4.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 2D Dose Analytics notification destinations.
        /// </summary>
        public static string ProfilePermission_f19e159c_a77c_4d8b_805b_f8a8089ff5d4_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_f19e159c-a77c-4d8b-805b-f8a8089ff5d4.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on patient orientation changelog notes.
        /// </summary>
        public static string ProfilePermission_F227C0AD_F0B1_4546_933D_70AA1DE61292_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_F227C0AD-F0B1-4546-933D-70AA1DE61292.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display patient orientation changelog notes.
        /// </summary>
        public static string ProfilePermission_F227C0AD_F0B1_4546_933D_70AA1DE61292_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_F227C0AD-F0B1-4546-933D-70AA1DE61292.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display observation assets assigned to medical exam procedure or control procedure.
        /// </summary>
        public static string ProfilePermission_F23E720B_9E87_406D_B0DE_0F17A30A3CBB_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_F23E720B-9E87-406D-B0DE-0F17A30A3CBB.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display planned observations.
        /// </summary>
        public static string ProfilePermission_F23E720B_9E87_406D_B0DE_0F17A30A3CBB_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_F23E720B-9E87-406D-B0DE-0F17A30A3CBB.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create or delete user sessions.
        /// </summary>
        public static string ProfilePermission_F4BE3C68_6202_4753_8C5E_B4178BF89B3A_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_F4BE3C68-6202-4753-8C5E-B4178BF89B3A.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage user sessions.
        /// </summary>
        public static string ProfilePermission_F4BE3C68_6202_4753_8C5E_B4178BF89B3A_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_F4BE3C68-6202-4753-8C5E-B4178BF89B3A.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display information on 3D Dose Analytics exclusion zone master parameters.
        /// </summary>
        public static string ProfilePermission_F75C9958_8A8F_4897_A552_BF92B91F6477_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_F75C9958-8A8F-4897-A552-BF92B91F6477.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display 3D Dose Analytics exclusion zone master parameters.
        /// </summary>
        public static string ProfilePermission_F75C9958_8A8F_4897_A552_BF92B91F6477_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_F75C9958-8A8F-4897-A552-BF92B91F6477.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete patient authentication changelogs.
        /// </summary>
        public static string ProfilePermission_F7A3A1C6_BBFB_4a8c_9A45_08996D181C58_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_F7A3A1C6-BBFB-4a8c-9A45-08996D181C58.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage patient authentication changelogs.
        /// </summary>
        public static string ProfilePermission_F7A3A1C6_BBFB_4a8c_9A45_08996D181C58_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_F7A3A1C6-BBFB-4a8c-9A45-08996D181C58.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create, modify, or delete patient orientation conversions.
        /// </summary>
        public static string ProfilePermission_FF4B34B4_10A9_4EF9_866E_7C324A813ADF_Description {
            get {
                return ResourceManager.GetString("ProfilePermission_FF4B34B4-10A9-4EF9-866E-7C324A813ADF.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage patient orientation conversions.
        /// </summary>
        public static string ProfilePermission_FF4B34B4_10A9_4EF9_866E_7C324A813ADF_Name {
            get {
                return ResourceManager.GetString("ProfilePermission_FF4B34B4-10A9-4EF9-866E-7C324A813ADF.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activity.
        /// </summary>
        public static string ProfilePermissionCategory_1D38B6D5_DF6A_46BA_9658_1EEDCD904D15_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_1D38B6D5-DF6A-46BA-9658-1EEDCD904D15.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Download.
        /// </summary>
        public static string ProfilePermissionCategory_318BCE54_843F_4F60_8A68_C810F9B6DDB7_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_318BCE54-843F-4F60-8A68-C810F9B6DDB7.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Machine Configurreation.
        /// </summary>
        public static string ProfilePermissionCategory_541E3538_090D_41F9_ACC7_CAF8FFAF6E64_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_541E3538-090D-41F9-ACC7-CAF8FFAF6E64.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Assets and Configurations.
        /// </summary>
        public static string ProfilePermissionCategory_5812A49A_295A_4104_AEDE_801487DFF61E_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_5812A49A-295A-4104-AEDE-801487DFF61E.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Support.
        /// </summary>
        public static string ProfilePermissionCategory_72192C76_0CF2_401F_BDCE_0F3D8F9ED18A_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_72192C76-0CF2-401F-BDCE-0F3D8F9ED18A.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à General.
        /// </summary>
        public static string ProfilePermissionCategory_779BD158_AA86_4302_A4FA_D7CE292BFA84_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_779BD158-AA86-4302-A4FA-D7CE292BFA84.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Access Management.
        /// </summary>
        public static string ProfilePermissionCategory_990277AB_A94E_4823_9967_970DD8906DE4_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_990277AB-A94E-4823-9967-970DD8906DE4.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dosimetry.
        /// </summary>
        public static string ProfilePermissionCategory_9E7ABD23_6547_4D1B_8A4D_3FB8A532F55F_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_9E7ABD23-6547-4D1B-8A4D-3FB8A532F55F.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Calibration.
        /// </summary>
        public static string ProfilePermissionCategory_BB6A6933_A97E_47EB_936A_A7B1DFB20D11_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_BB6A6933-A97E-47EB-936A-A7B1DFB20D11.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Procedures.
        /// </summary>
        public static string ProfilePermissionCategory_BD81A6AF_B6A0_46CA_A594_CEA07913B986_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_BD81A6AF-B6A0-46CA-A594-CEA07913B986.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delivery.
        /// </summary>
        public static string ProfilePermissionCategory_C975F90F_1D9B_476B_8ADE_6ACC3C57A508_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_C975F90F-1D9B-476B-8ADE-6ACC3C57A508.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Quality Assurance.
        /// </summary>
        public static string ProfilePermissionCategory_C9D83C6C_3AC9_4378_9BF6_11AF1CB248A3_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_C9D83C6C-3AC9-4378-9BF6-11AF1CB248A3.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Observations.
        /// </summary>
        public static string ProfilePermissionCategory_E3569157_95DB_4E84_9767_EF510D35F115_Name {
            get {
                return ResourceManager.GetString("ProfilePermissionCategory_E3569157-95DB-4E84-9767-EF510D35F115.Name", resourceCulture);
            }
        }
    }
}
