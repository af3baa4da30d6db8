/*
 * Defines four fixed Guid identifiers for data exchange permissions: execute, add and edit,
 * delete, and view configuration. Each is static readonly, so it is created once per process and
 * cannot be reassigned.
 */
namespace QuareVel.DataExchangeManagement.Model
{
    using System;

    public class DataExchangePermissions
    {
        #region Public Fields

        public static readonly Guid ExecuteDataExchange = new ("4C51DAF7-80C6-45EF-B20D-F9AA0C581A77");

        public static readonly Guid AddAndEditDataExchange = new ("C63776B1-4CCC-4B00-ADDC-6CBB53FEA6D1");

        public static readonly Guid DeleteDataExchange = new ("E22A5841-0D75-4192-9F51-CF07074F65F4");

        public static readonly Guid ViewConfiguration = new ("1A67BDCD-A214-4238-AA4F-B291FDEA0A5A");
        
        #endregion
    }
}
