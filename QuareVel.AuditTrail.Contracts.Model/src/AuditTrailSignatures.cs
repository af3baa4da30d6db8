/*
 * Gathers fixed identifiers for the audit trail. Guids are grouped by region into session origins,
 * a session change, data-entry sub-entities and maintenance items, and there are two string keys
 * for global information. Every member is a static readonly field that is set once, when the class
 * is first initialized. Guid cannot be a C# constant, and readonly strings are read at run time by
 * other assemblies rather than compiled into them. Nothing here checks the values, so they stay
 * distinct only because the literals differ.
 */
using System;

namespace QuareVel.AuditTrail.Contracts.Model
{
    public static class AuditTrailSignatures
    {
        /// <summary>
        /// Stands outside the regions below; like every Guid here, it is parsed from its string
        /// once, during type initialization, and a malformed literal would make that initialization
        /// throw.
        /// </summary>
        public static readonly Guid DataStoreAuditTrail = new Guid("EBED9F87-179E-4571-8E2B-54BD8857C06C");

        #region AuditTrailGlobalInformationKeys

        /// <summary>
        /// Each key string equals its own field name, so the two keys stay distinct as long as the
        /// field names do. As strings, they fit the settingName parameter of
        /// IAuditTrailGlobalInformationStorageService.
        /// </summary>
        public static readonly string AuditTrailGlobalInformationUserId = "AuditTrailGlobalInformationUserId";
        public static readonly string AuditTrailGlobalInformationUserLoginName = "AuditTrailGlobalInformationUserLoginName";

        #endregion

        #region SessionOriginSignatures

        /// <summary>
        /// Fourteen Guids, all of the same type as AuditTrailSession.Origin. Being static readonly
        /// fields rather than constants, they cannot serve as switch case labels, so code that
        /// branches on them has to compare with equality.
        /// </summary>
        public static readonly Guid SessionOriginDefault = new Guid("A876874D-6F08-4F81-9F29-9917012C14AD");

        public static readonly Guid SessionOriginUserLogin = new Guid("295C4CC4-2333-4435-86A6-15627B06BF04");

        public static readonly Guid SessionOriginUserLogoff = new Guid("4B933BCA-22B1-4F2B-9B4F-FF25AA4ED8A7");

        public static readonly Guid SessionOriginModuleNavigation = new Guid("C303DFF8-C06D-4F52-AF2E-3AC3F87BEA76");

        public static readonly Guid SessionOriginDeviceConnection = new Guid("56919809-F575-4234-962A-764F75E3E475");

        public static readonly Guid SessionOriginApplicationClosed = new Guid("2485CD76-98DC-43CC-9B56-6499BF0258E8");

        public static readonly Guid SessionOriginDataExchangeEspExecution = new Guid("1480BD2A-068C-436B-9275-5F48DF5592DB");

        public static readonly Guid SessionOriginDataExchangeOz7Execution = new Guid("AE771D2E-C010-49A9-9800-71660A023911");

        public static readonly Guid SessionOriginDataExchangeHiTrackExecution = new Guid("7BB3D130-AF06-42D0-AF15-FF3003276AD4");

        public static readonly Guid SessionOriginDataExchangeAudbleExecution = new Guid("A13EA116-91B6-4C12-A4F3-91CF94166963");

        public static readonly Guid SessionOriginDataExchangeXmlExecution = new Guid("65BDFAC8-C8B6-4834-8F4A-9508E5BA198E");

        public static readonly Guid SessionOriginDataExchangeBavariaSolronorExecution = new Guid("6FE44386-4652-4F9B-BAC9-7FD838909746");

        public static readonly Guid SessionOriginDataExchangeResultSetStoreImport = new Guid("58B46BDD-4388-48B5-B341-9316EAEF7987");

        public static readonly Guid SessionOriginRecoveryConsoleRecoveryExecution = new Guid("3CED7C75-96FC-44C8-BED2-95EA737A4FCB");

        #endregion

        #region SessionChangeSignatures

        /// <summary>
        /// The only value in its region, with the same static readonly rules as the origins above.
        /// </summary>
        public static readonly Guid SessionChangeAuditTrailConfiguration = new Guid("DAB44436-7D93-47C0-AC37-C9A79FD03303");

        #endregion

        #region DataEntrySubEntitySignatures

        /// <summary>
        /// Nine Guids of the type held by the nullable SubEntity of AuditTrailDataEntry: five for
        /// people, plus primary-address entries for four of those five, with no primary-address
        /// entry for Audiologist.
        /// </summary>
        public static readonly Guid DataEntrySubEntityPatient = new Guid("B6900972-1A41-4DCF-A87B-94218ADE417B");

        public static readonly Guid DataEntrySubEntityMother = new Guid("78CAF97F-FED4-4889-AC87-867BFF16BE23");

        public static readonly Guid DataEntrySubEntityCaregiver = new Guid("92E0A422-4D3E-4EEF-A03A-53475834880A");

        public static readonly Guid DataEntrySubEntityPediatrician = new Guid("28FCF43C-0C88-4E1E-A239-0C3819CB0B18");

        public static readonly Guid DataEntrySubEntityAudiologist = new Guid("77FA26C3-52BC-42A3-824D-0100C2D188F1");

        public static readonly Guid DataEntrySubEntityPatientPrimaryAddress = new Guid("6FC11857-69ED-49DF-BCA1-666DD4C4C4E1");

        public static readonly Guid DataEntrySubEntityMotherPrimaryAddress = new Guid("D660153F-2A0B-4761-9827-F995AAE837D9");

        public static readonly Guid DataEntrySubEntityCaregiverPrimaryAddress = new Guid("EA55A1E8-1B32-4CA4-BF92-A947BB8E98A7");

        public static readonly Guid DataEntrySubEntityPediatricianPrimaryAddress = new Guid("95585007-67B7-4478-8464-333CF4871FDA");

        #endregion

        #region MaintenanceSignatures

        /// <summary>
        /// Fourteen fixed Guids; the last, UpdateSolronorBavariaMrnType, sits in this region
        /// without the Maintenance prefix that the other thirteen share.
        /// </summary>
        public static readonly Guid Maintenance26563 = new Guid("E442A691-6232-4C26-BD71-88DDEEC0E844");
        public static readonly Guid MaintenanceSeedNewJobMaintenancePermission = new Guid("6EFE3D28-8B2B-416E-BF96-BE606B66FCDD");
        public static readonly Guid MaintenanceFixEnhancedScreeningPresets = new Guid("2D33B2A5-D9FC-4117-A33A-846788D013FE");
        public static readonly Guid MaintenanceSeedAllowEnhancedScreeningPermission = new Guid("4BC58044-4E3F-4CB5-8B62-2B089FD53483");
        public static readonly Guid MaintenanceEditAuditTrailConfigurationPermission = new Guid("2E8C2FED-A76C-4A5B-A3B2-9CAFDD310CA0");
        public static readonly Guid MaintenanceReplaceApplicationAddEditPatientAccessPermission = new Guid("767931A0-1961-44C7-BC17-7AFC7C57F5A1");
        public static readonly Guid MaintenanceSeedQScreenAddEditPatientAccessPermission = new Guid("9D06F94C-63CB-4791-8FCF-2C0A48A46B7A");
        public static readonly Guid MaintenanceSeedQScreenEditEmptyPatientAccessPermission = new Guid("B3214C4E-457B-474C-865D-4EC910B5E9D9");
        public static readonly Guid MaintenanceSeedSentieroEditEmptyPatientAccessPermission = new Guid("3D508028-EA72-41B7-B1E1-2D2FF12842E7");
        public static readonly Guid MaintenanceSeedQScreenQScreenUsePhotoCameraAccessPermission = new Guid("86D37145-5D1E-4A9D-A291-F78E022E6863");
        public static readonly Guid MaintenanceSeedQScreenUseQrAndBarcodeScannerAccessPermission = new Guid("5888F2ED-5A0B-4ED9-8CFE-86E044FE975B");
        public static readonly Guid MaintenanceSeedAlgoAddEditPatientAccessPermission = new Guid("24F4C500-FAF1-448E-9B5F-F15DDCFB21D7");
        public static readonly Guid MaintenanceSeedAlgoEditEmptyPatientAccessPermission = new Guid("46AC20E4-7ACA-4961-91CB-DCAA5FDE0D40");
        public static readonly Guid UpdateSolronorBavariaMrnType = new Guid("0C4C0BEB-BDD2-44E8-A1DF-F554086AC79D");

        #endregion
    }
}
