using System;

namespace QuareVel.ProfileManagement.Model
{
    /// <summary>
    /// The user profile management related permissions and categories of the
    /// system.
    /// </summary>
    public static class PermissionsCategories
    {
        /// <summary>
        /// Device Management permission category
        /// </summary>
        public static readonly Guid DeviceManagement = new Guid("5812A49A-295A-4104-AEDE-801487DFF61E");

        /// <summary>
        /// Patients and tests permission category
        /// </summary>
        public static readonly Guid PatientsAndTests = new Guid("E3569157-95DB-4E84-9767-EF510D35F115");

        /// <summary>
        /// Sites and facilities permission category
        /// </summary>
        public static readonly Guid SitesAndFacilities = new Guid("1D38B6D5-DF6A-46BA-9658-1EEDCD904D15");

        /// <summary>
        /// System configurations category
        /// </summary>
        public static readonly Guid SystemConfigurations = new Guid("318BCE54-843F-4F60-8A68-C810F9B6DDB7");

        /// <summary>
        /// User device permission category
        /// </summary>
        public static readonly Guid UserDevicePermissions = new Guid("5834B836-AFE2-4F37-B32F-3D79C29B5DFD");

        /// <summary>
        /// AccuScreen device permission category
        /// </summary>
        public static readonly Guid AccuScreenDevicePermissions = new Guid("C975F90F-1D9B-476B-8ADE-6ACC3C57A508");

        /// <summary>
        /// Algo 7i device permission category
        /// </summary>
        public static readonly Guid Algo7IDevicePermissions = new Guid("BD81A6AF-B6A0-46CA-A594-CEA07913B986");

        /// <summary>
        /// QScreen device permission category
        /// </summary>
        public static readonly Guid QScreenDevicePermissions = new Guid("9E7ABD23-6547-4D1B-8A4D-3FB8A532F55F");

        /// <summary>
        /// Sentiero device permission category
        /// </summary>
        public static readonly Guid SentieroDevicePermissions = new Guid("779BD158-AA86-4302-A4FA-D7CE292BFA84");

        /// <summary>
        /// BioLogic AuDx/Nav Pro device permission category
        /// </summary>
        public static readonly Guid BioLogicAuDxNavPro = new Guid("990277AB-A94E-4823-9967-970DD8906DE4");

        /// <summary>
        /// Users and profiles category
        /// </summary>
        public static readonly Guid UsersAndProfiles = new Guid("541E3538-090D-41F9-ACC7-CAF8FFAF6E64");

        /// <summary>
        /// Data exchange permission category
        /// </summary>
        public static readonly Guid DataExchange = new Guid("BB6A6933-A97E-47EB-936A-A7B1DFB20D11");

        /// <summary>
        /// Audit trail permission category
        /// </summary>
        public static readonly Guid AuditTrail = new Guid("C9D83C6C-3AC9-4378-9BF6-11AF1CB248A3");

        /// <summary>
        /// Job management permission category
        /// </summary>
        public static readonly Guid JobManagement = new Guid("72192C76-0CF2-401F-BDCE-0F3D8F9ED18A");
    }
}
