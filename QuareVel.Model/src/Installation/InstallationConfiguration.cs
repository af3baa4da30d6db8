/*
 * Carries a nullable installation signature Guid, which the constructor sets to a fixed default.
 * InstallerInstallationConfiguration derives from it and replaces that value with its own.
 */
namespace QuareVel.Installation
{
    using System;

    /// <summary>
    ///     Describes the configuration of the installation.
    /// </summary>
    public class InstallationConfiguration
    {
        #region Public Properties
        public Guid? InstallationSignature { get; set; }
        #endregion

        #region Constructors and Destructors

        public InstallationConfiguration()
        {
            this.InstallationSignature = new Guid("7FCCBD03-2687-437A-951C-CEB9209DAECA");
        }

        #endregion
    }
}
