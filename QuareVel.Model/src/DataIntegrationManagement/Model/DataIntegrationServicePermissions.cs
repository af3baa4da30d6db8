/*
 * Fixed permission identifiers for viewing, editing and deleting integration requests and for
 * configuring the integration services. Permissions are identified by guid value, so changing a
 * value makes it a different permission.
 */
using System;

namespace QuareVel.DataIntegrationManagement.Model
{
    public class DataIntegrationServicePermissions
    {
        public static readonly Guid ViewDataIntegrationRequests = new Guid("CEAD5349-A57E-4639-9660-A8633F0AADCB");
        public static readonly Guid EditDataIntegrationRequests = new Guid("AFD437EA-6676-4557-BA79-0FB13678DF37");
        public static readonly Guid DeleteDataIntegrationRequests = new Guid("F2FC0099-B7B2-4253-A7D2-3EB09FD792B6");
        public static readonly Guid ConfigureDataIngtegrationServices = new Guid("79E876AE-CF66-4D47-8EB0-293097398181");
    }
}
