/*
 * Holds fixed Guid signatures for the data seeding and component seed services. A Guid cannot be a
 * C# const, so each is a static readonly field built once from its string by the Guid string
 * constructor when the class is initialized. A malformed literal would throw at that point, so
 * each must keep the 32-hex-digit hyphenated form.
 */
namespace QuareVel
{
    public static class ServiceSignature
    {
        /// <summary>
        /// These are data seeding service signatures. Every value in this class is distinct, and a
        /// duplicate would make two services compare equal by Guid.
        /// </summary>
        public static readonly Guid RiskIndicatorDataSeedingService =
           new("DB403E85-4CA7-4FF9-A1D3-B051D870167A");

        public static readonly Guid RaceTypeDataSeedingService =
            new("E171EC57-FB26-459A-94AE-F440721AF5E2");

        public static readonly Guid PredefinedTagDataSeedingService =
         new("D123EE4F-E0CA-4980-9307-A5491930A3B8");

        public static readonly Guid SiteDataSeedingService =
         new("DE4AA212-1054-41BC-8476-ADD4ACB73DA5");

        public static readonly Guid LocationTypeDataSeedingService =
         new("3F5C51BB-80E1-49BA-87F6-A0B9F2B490BC");

        public static readonly Guid UserDataSeedingService =
            new("758A718F-3CD3-48BA-8D8E-90931543051D");

        public static readonly Guid ProfileDataSeedingService =
            new("3BB9487E-6E1A-4887-B078-BE64F9F5BF9D");

        public static readonly Guid ProfileHierarchyLevelDataSeedingService =
            new("4BA0DC52-C63E-43D3-AC6C-B0220CF8C3CE");

        public static readonly Guid MeasurementPresetDataSeedingService =
            new("80B4712A-7004-457D-8F98-9D26E5654BE7");

        /// <summary>
        /// Component seed service signatures follow, named ComponentSeedService rather than
        /// DataSeedingService.
        /// </summary>
        public static readonly Guid FeatureConfigurationComponentSeedService =
            new("CD9367D0-D922-452A-B349-11D7837FF212");

        public static readonly Guid AuditTrailConfigurationComponentSeedService =
            new("987E6F6D-2C55-44A4-913D-F8E7A092A00E");

        public static readonly Guid CommonSystemConfigurationComponentSeedService =
            new("5D9DEC80-FF89-42E2-9B00-FFC2C49A115D");

        public static readonly Guid DtoPatientManagementConfigurationComponentSeedService =
            new("48E69611-4FC9-467E-BCE6-2E2EA8864DF9");

        public static readonly Guid SiteFacilityManagementConfigurationComponentSeedService =
            new("FA1DA2A2-7248-4885-A3C4-C171E345D390");

        public static readonly Guid UserManagementConfigurationComponentSeedService =
            new("ACB49C57-B591-47AE-8A2F-DF628FCDC404");

        public static readonly Guid AlgoCommonSettingsComponentSeedService =
            new("31D6D691-581A-40DC-A4F9-750F975FF554");

        public static readonly Guid TrackingSystemConfigurationComponentSeedService =
            new("2A7BCBE8-4D7A-489F-8A26-A631D3B8E324");

        /// <summary>
        /// The space in new ( is only formatting; it builds the Guid the same way as the others.
        /// </summary>
        public static readonly Guid AbrScreeningWpfTestViewerSettingsComponentSeedService =
            new ("90E52226-D6F0-47B1-AA3D-F171EE257946");
        public static readonly Guid AlgoAbrScreeningWpfTestViewerSettingsComponentSeedService =
            new("DE7C6C47-311B-4ED4-BC17-C556D91C9EC3");
    }
}
