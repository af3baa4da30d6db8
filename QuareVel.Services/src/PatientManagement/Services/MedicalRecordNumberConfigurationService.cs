using System;
using QuareVel.Infrastructure.Configuration.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services
{
    /// <summary>
    /// Provides the record number configuration, loading it lazily from the configuration service
    /// at most once.
    /// </summary>
    public class MedicalRecordNumberConfigurationService : IMedicalRecordNumberConfigurationService
    {
        private readonly ILoadConfigurationService<MedicalRecordNumberConfiguration> _medicalRecordNumberConfigurationLoadingService;
        private MedicalRecordNumberConfiguration _medicalRecordNumberConfiguration;

        /// Flag whether the settings have been loaded
        private bool _isInitialized;

        /// Demarcator object used in the syncronized block
        private readonly object _locker = new object();

        public MedicalRecordNumberConfigurationService(ILoadConfigurationService<MedicalRecordNumberConfiguration> medicalRecordNumberConfigurationLoadingService)
        {
            if (medicalRecordNumberConfigurationLoadingService == null) throw new ArgumentNullException("medicalRecordNumberConfigurationLoadingService");
            this._medicalRecordNumberConfigurationLoadingService = medicalRecordNumberConfigurationLoadingService;
            this._isInitialized = false;
        }

        /// <summary>Instance constructor for controlled settings</summary>
        /// <param name="medicalRecordType">Medical record number type used</param>
        /// <param name="pathIdRegionCode">Region Code for the PATH ID</param>
        public MedicalRecordNumberConfigurationService(MedicalRecordTypes medicalRecordType, int pathIdRegionCode)
        {
            this._medicalRecordNumberConfiguration = new MedicalRecordNumberConfiguration(medicalRecordType, pathIdRegionCode, false);
            this._isInitialized = true;
        }
        
        public MedicalRecordNumberConfiguration FullMedicalRecordNumberConfiguration
        {
            get
            {
                // Unlocked fast path; after the first load the cached configuration is returned
                // without taking the lock.
                if (!this._isInitialized)
                    this.LoadConfigurationSettings();
                return this._medicalRecordNumberConfiguration;
            }
        }

        private void LoadConfigurationSettings()
        {
            // check again, now locking is made sure that only one thread acesses the loading code of the syncronized block
            if (this._isInitialized)
                return;

            lock (this._locker)
            {
                // Rechecked inside the lock so that threads which waited do not load a second
                // time.
                if (!this._isInitialized)
                {
                    // If Load throws, the flag stays false and the next access tries again.
                    this._medicalRecordNumberConfiguration = this._medicalRecordNumberConfigurationLoadingService.Load();
                    this._isInitialized = true;
                }
            }
        }
    }
}
