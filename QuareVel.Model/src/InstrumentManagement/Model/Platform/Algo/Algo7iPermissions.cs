/*
 * Defines eleven Guid permission identifiers for Algo 7i. They cover patient handling (add, edit,
 * edit without tests, delete), device administration (to-do list, settings, user password, modem
 * transfer) and testing (speed screen, basic and enhanced tests, protocol selection).
 */
namespace QuareVel.InstrumentManagement.Model.Platform.Algo
{
    using System;

    public static class Algo7iPermissions
    {
        public static Guid Algo7iAddPatients = new ("460BE95C-DC78-473F-BCF8-6D91F21A17B6");

        public static Guid Algo7iEditPatients = new ("26A81B1D-0CF6-4A39-B5A9-9F1D4BE4213C");

        /// <summary>
        /// Has its own identifier apart from Algo7iEditPatients, so either right can be granted
        /// without the other.
        /// </summary>
        public static Guid Algo7iEditPatientWithoutTests = new ("B6F29FB1-1AC6-4C39-B1CB-D8F0CA2EB868");

        public static Guid Algo7iDeletePatients = new ("BB518A58-6549-4C04-BBA2-A800D3E05A16");

        public static Guid Algo7iEditTodoList = new ("21D20622-B87C-4948-B5BC-5CA795FB5224");

        public static Guid Algo7iEditSettings = new ("AE45B6B7-E04E-4A8A-BE5E-A8258EB67646");

        public static Guid Algo7iChangeUserPassword = new ("8D57A3BF-B08C-4617-8885-045A96F7E91D");

        public static Guid Algo7iExecuteModemTransfer = new ("F23E720B-9E87-406D-B0DE-0F17A30A3CBB");

        public static Guid Algo7iEnableSpeedScreen = new ("1D7AE13E-2E9B-46FC-A7F3-35729F711CC5");

        public static Guid Algo7iExecuteBasicAndEnhancedTests = new ("A63DB649-5EA5-461F-9395-C040104627C1");

        public static Guid Algo7iSelectProtocol = new ("7774C2B1-48DD-3687-8FAF-71FB3C434321");
    }
}
