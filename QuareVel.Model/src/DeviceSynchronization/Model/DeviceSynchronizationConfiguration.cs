/*
 * Keeps a legacy device synchronization type with three transfer flags. Because Obsolete is set
 * with error true on the class, any code that names this type fails to compile.
 */
namespace QuareVel.DeviceSynchronization.Model
{
    using System;

    /// <summary>
    ///     Describes the configuration of the device synchronization.
    /// </summary>
    [Obsolete("Empty legacy class. Should not be used.", error: true)]
    public class DeviceSynchronizationConfiguration
    {
        #region Public Properties

        [Obsolete("Replaced by ApplicationInformation.SystemConfigurationCapabilities.SupportsPatientWorkingList")]
        public bool TransferWorkListPatients { get; set; }

        /// <summary>
        /// Unlike the two flags around it, this one has no Obsolete attribute of its own.
        /// </summary>
        public bool TransferSelectedPatients { get; set; }

        [Obsolete("Replaced by IProvideDeviceConfigurationCapabilities.ShouldTransferPatientTestsAndRelatedDataBack")]
        public bool TransferPatientTestsAndRelatedData { get; set; }

        #endregion
    }
}
