/*
 * Supplies a different installation signature while keeping every member of
 * InstallationConfiguration.
 */
namespace QuareVel.Installation
{
    using System;

    /// <summary>
    ///     Describes the configuration of the installation.
    /// </summary>
    public class InstallerInstallationConfiguration : InstallationConfiguration
    {

        #region Constructors and Destructors
        public InstallerInstallationConfiguration()
        {
            // The base constructor has already assigned its signature, and this line overwrites
            // it.
            this.InstallationSignature = new Guid("8DB20DCD-62A2-446D-85AB-BCB6EA896239");
        }

        #endregion
    }
}
