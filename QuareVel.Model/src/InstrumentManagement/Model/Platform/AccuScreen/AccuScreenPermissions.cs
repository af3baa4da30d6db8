/*
 * Lists four Guid permission identifiers for AccuScreen instruments: editing patients, deleting
 * patients, running basic and enhanced tests, and running quick tests. The values are built when
 * the class is first initialized.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.AccuScreen
{
    using System;

    public static class AccuScreenPermissions
    {
        #region Public Fields

        public static Guid AccuScreenEditPatients = new ("b096ce4b-f0ef-425d-bfd8-2d3dd28e7881");

        public static Guid AccuScreenDeletePatients = new ("70408fad-0a8f-4373-a66d-be4c16e2ccaa");

        public static Guid AccuScreenExecuteBasicAndEnhancedTests = new ("b3ee7aad-5707-4645-a55f-ef16ce28dec1");

        public static Guid AccuScreenExecuteQuickTests = new ("f19e159c-a77c-4d8b-805b-f8a8089ff5d4");

        #endregion
    }
}
