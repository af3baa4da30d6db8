/*
 * Builds the Algo7i platform's profile permission catalogue once, in the constructor, with one
 * entry that depends on the tracking system configuration. The constructor requires a
 * configuration loader and rejects null. It calls Load once; if Load throws, the exception is
 * caught and the configuration stays null. It then fills nine permission categories, and adds
 * Algo7iExecuteBasicAndEnhancedTests to the device list only when the loaded configuration's Id
 * equals Signatures.TrackingSystemPrisariaUk. GetAll returns the category list and
 * GetDeviceSpecificPermissions returns the device list. That device list is also the Permissions
 * of the Algo7IDevicePermissions category, so both methods see the same nine or ten entries.
 * Because configuration is read only at construction, a later change to it shows up only in a new
 * instance.
 */
using System;
using System.Collections.Generic;

using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.ProfileManagement.Services.PlatformProfilePermissions
{
    using AuditTrailManagement;
    using QuareVel.JobManagement;

    /// <summary>
    /// Unlike the AccuScreen provider, the result depends on a constructor argument. Two instances
    /// can report different device permissions if the tracking configuration differs between their
    /// constructions.
    /// </summary>
    internal class Algo7IApplicationPlatformProfilePermissionCategoriesProviderService : IProvideApplicationPlatformProfilePermissionCategoriesService
    {
        /// <summary>
        /// A List exposed as IEnumerable. GetAll returns this instance unchanged on every call.
        /// </summary>
        private readonly IEnumerable<ProfilePermissionCategory> _profilePermissionCategories;
        /// <summary>
        /// Declared as IEnumerable but always created as a List, and the constructor depends on
        /// that. It casts the field back with "as List&lt;ProfilePermission&gt;" to append the
        /// conditional entry. If the field were created as some other type, that cast would give
        /// null and the Add call would throw NullReferenceException during construction.
        /// </summary>
        private readonly IEnumerable<ProfilePermission> _devicePermissions;

        /// <summary>
        /// The configuration loader is used only inside this constructor and is not stored. The
        /// rest of the object never touches configuration after construction.
        /// </summary>
        public Algo7IApplicationPlatformProfilePermissionCategoriesProviderService(ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        {
            // Rejects a missing loader straight away with ArgumentNullException naming the
            // parameter. Without this check, the Load call would throw NullReferenceException, the
            // catch block would discard it, and construction would go on as if no configuration
            // existed.
            if (loadTrackingSystemConfigurationService == null)
            {
                throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
            }

            // Starts as null so that a failed Load leaves a defined value. The null-conditional
            // comparison further down relies on that value.
            TrackingSystemConfiguration trackingSystemConfiguration = null;
            // Any exception from Load, of any type, is caught and dropped here, and construction
            // carries on with the configuration still null. The outcome is the base nine device
            // permissions without the conditional test permission.
            try
            {
                // This is the only call to Load. Its result is used once to decide the extra
                // device permission and is not kept after the constructor returns.
                trackingSystemConfiguration = loadTrackingSystemConfigurationService.Load();
            }
            catch (Exception)
            {
            }

            // Three instrument permissions for DeviceManagement. Unlike the AccuScreen set, it
            // does not include ConfigureTestModules.
            var deviceManagementPermissions = new List<ProfilePermission>
                                              {
                                                  new ProfilePermission
                                                  {
                                                      Id = InstrumentManagementPermissions.AddAndEditInstruments
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = InstrumentManagementPermissions.DeleteInstruments
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = InstrumentManagementPermissions.ViewInstruments
                                                  }
                                              };

            // Ten patient permissions for PatientsAndTests, including
            // EditPatientDemographicsLayout and ViewStatistics but not ReAssignTests.
            // PatientManagementPermissions is written with its namespace here because this file
            // does not import QuareVel.PatientManagement.Model. The partial name resolves through
            // the enclosing QuareVel namespace.
            var patientsAndTestsPermissions = new List<ProfilePermission>
                                              {
                                                  new ProfilePermission
                                                  {
                                                      // Each entry sets only Id. The remaining
                                                      // ProfilePermission properties stay at their
                                                      // defaults, so Id is the only thing that tells
                                                      // entries apart.
                                                      Id = PatientManagement.Model.PatientManagementPermissions.AddPatients
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagement.Model.PatientManagementPermissions.EditPatients
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagement.Model.PatientManagementPermissions
                                                          .MaintainComments
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagement.Model.PatientManagementPermissions
                                                          .ConfigurePatientManagement
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagement.Model.PatientManagementPermissions.DeletePatients
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagement.Model.PatientManagementPermissions
                                                          .DeletePatientsWithoutTests
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagement.Model.PatientManagementPermissions
                                                          .MaintainRiskIndicators
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagement.Model.PatientManagementPermissions.ViewPatients
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagement.Model.PatientManagementPermissions.EditPatientDemographicsLayout
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagement.Model.PatientManagementPermissions.ViewStatistics
                                                  }
                                              };

            // Ten site, facility and location permissions. Compared with the AccuScreen set, it
            // adds AddAndEditLocations, DeleteLocations and ViewLocations alongside the site and
            // facility entries.
            var siteAndFacilityManagementPermissions = new List<ProfilePermission>
                                                       {
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .AddAndEditFacilities
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .AddAndEditSites
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .AddAndEditLocations
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .ConfigureSiteFacilityManagement
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .DeleteFacilities
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .DeleteSites
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .DeleteLocations
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .ViewFacilities
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .ViewSites
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .ViewLocations
                                                           }
                                                       };

            // Two permissions, edit and view, for SystemConfigurations.
            var systemConfigurationPermissions = new List<ProfilePermission>
                                                 {
                                                     new ProfilePermission
                                                     {
                                                         Id = SystemConfigurationPermissions
                                                             .EditConfiguration
                                                     },
                                                     new ProfilePermission
                                                     {
                                                         Id = SystemConfigurationPermissions
                                                             .ViewConfiguration
                                                     }
                                                 };

            // Eight user and profile permissions for UsersAndProfiles, the same set the AccuScreen
            // provider uses.
            var userAndProfileManagementPermissions = new List<ProfilePermission>
                                                      {
                                                          new ProfilePermission
                                                          {
                                                              Id = UserProfileManagementPermissions
                                                                  .AddAndEditProfiles
                                                          },
                                                          new ProfilePermission
                                                          {
                                                              Id = UserProfileManagementPermissions
                                                                  .AddAndEditUsers
                                                          },
                                                          new ProfilePermission
                                                          {
                                                              Id = UserProfileManagementPermissions
                                                                  .ConfigureUserProfileManagement
                                                          },
                                                          new ProfilePermission
                                                          {
                                                              Id = UserProfileManagementPermissions
                                                                  .DeleteProfiles
                                                          },
                                                          new ProfilePermission
                                                          {
                                                              Id = UserProfileManagementPermissions
                                                                  .DeleteUsers
                                                          },
                                                          new ProfilePermission
                                                          {
                                                              Id = UserProfileManagementPermissions
                                                                  .ResetUsers
                                                          },
                                                          new ProfilePermission
                                                          {
                                                              Id = UserProfileManagementPermissions
                                                                  .ViewProfiles
                                                          },
                                                          new ProfilePermission
                                                          {
                                                              Id = UserProfileManagementPermissions
                                                                  .ViewUsers
                                                          }
                                                      };

            // The device list starts with nine fixed Algo7i permissions, from adding patients
            // through modem transfer. The conditional check below can append a tenth. The list is
            // assigned to the field before _profilePermissionCategories is built because the
            // category initializer reads this field. Moving the assignment after that initializer
            // would give the category a null list.
            _devicePermissions = new List<ProfilePermission>
                                 {
                                     new ProfilePermission
                                     {
                                         Id = Algo7iPermissions.Algo7iAddPatients
                                     },
                                     new ProfilePermission
                                     {
                                         Id = Algo7iPermissions.Algo7iEditPatients
                                     },
                                     new ProfilePermission
                                     {
                                         Id = Algo7iPermissions.Algo7iEditPatientWithoutTests
                                     },
                                     new ProfilePermission
                                     {
                                         Id = Algo7iPermissions.Algo7iDeletePatients
                                     },
                                     new ProfilePermission
                                     {
                                         Id = Algo7iPermissions.Algo7iEditTodoList
                                     },
                                     new ProfilePermission
                                     {
                                         Id = Algo7iPermissions.Algo7iEditSettings
                                     },
                                     new ProfilePermission
                                     {
                                         Id = Algo7iPermissions.Algo7iEnableSpeedScreen
                                     },
                                     new ProfilePermission
                                     {
                                         Id = Algo7iPermissions.Algo7iSelectProtocol
                                     },
                                     new ProfilePermission
                                     {
                                         Id = Algo7iPermissions.Algo7iExecuteModemTransfer
                                     }
                                 };

            // When the configuration failed to load, the null-conditional operator puts null on
            // the left, so the comparison runs instead of throwing. For example, a loaded
            // configuration whose Id equals Signatures.TrackingSystemPrisariaUk gives a device
            // list of ten entries, ending with Algo7iExecuteBasicAndEnhancedTests. Any other Id,
            // or a failed load, leaves nine. The entry is appended to the same list object the
            // category references. Running this check after the categories are built would
            // therefore still show up in both GetAll and GetDeviceSpecificPermissions.
            if (trackingSystemConfiguration?.TrackingSystemConfigurationId ==
                Signatures.TrackingSystemPrisariaUk)
            {
                (_devicePermissions as List<ProfilePermission>).Add(new ProfilePermission
                                                                    {
                                                                        Id =
                                                                            Algo7iPermissions
                                                                                .Algo7iExecuteBasicAndEnhancedTests
                                                                    });
            }

            // Four data exchange permissions: add/edit, delete, execute and view configuration.
            // The DataExchange category exists only on this platform, not on AccuScreen.
            var dataExchangePermissions = new List<ProfilePermission>
                                          {
                                              new ProfilePermission
                                              {
                                                  Id = DataExchangePermissions
                                                      .AddAndEditDataExchange
                                              },
                                              new ProfilePermission
                                              {
                                                  Id = DataExchangePermissions
                                                      .DeleteDataExchange
                                              },
                                              new ProfilePermission
                                              {
                                                  Id = DataExchangePermissions
                                                      .ExecuteDataExchange
                                              },
                                              new ProfilePermission
                                              {
                                                  Id = DataExchangePermissions.ViewConfiguration
                                              }
                                          };

            // A single permission to view the audit trail. The AuditTrail category, like
            // DataExchange, appears only in this provider.
            var auditTrailPermissions = new List<ProfilePermission>
                                        {
                                            new ProfilePermission
                                            {
                                                Id = AuditTrailPermissions.ViewAuditTrail
                                            }
                                        };

            // One permission to run maintenance jobs, identical to the AccuScreen JobManagement
            // category.
            var jobManagementPermissions = new List<ProfilePermission>
                                           {
                                               new ProfilePermission
                                               {
                                                   Id = JobManagementPermissions
                                                       .RunMaintenanceJobs
                                               }
                                           };

            // Nine categories, yielded by GetAll in this order: PatientsAndTests,
            // Algo7IDevicePermissions, SitesAndFacilities, UsersAndProfiles, DeviceManagement,
            // SystemConfigurations, DataExchange, AuditTrail and JobManagement. Each Permissions
            // points at the list built above, not a copy.
            _profilePermissionCategories = new List<ProfilePermissionCategory>
                                           {
                                               new ProfilePermissionCategory
                                               {
                                                   // Category Ids come from the shared
                                                   // PermissionsCategories type. The device category
                                                   // uses Algo7IDevicePermissions where the AccuScreen
                                                   // provider uses AccuScreenDevicePermissions, and the
                                                   // other category Ids are common to both providers.
                                                   Id = PermissionsCategories.PatientsAndTests,
                                                   Permissions = patientsAndTestsPermissions
                                               },
                                               new ProfilePermissionCategory
                                               {
                                                   Id = PermissionsCategories.Algo7IDevicePermissions,
                                                   Permissions = _devicePermissions
                                               },
                                               new ProfilePermissionCategory
                                               {
                                                   Id = PermissionsCategories.SitesAndFacilities,
                                                   Permissions =
                                                       siteAndFacilityManagementPermissions
                                               },
                                               new ProfilePermissionCategory
                                               {
                                                   Id = PermissionsCategories.UsersAndProfiles,
                                                   Permissions = userAndProfileManagementPermissions
                                               },
                                               new ProfilePermissionCategory
                                               {
                                                   Id = PermissionsCategories.DeviceManagement,
                                                   Permissions = deviceManagementPermissions
                                               },
                                               new ProfilePermissionCategory
                                               {
                                                   Id = PermissionsCategories
                                                       .SystemConfigurations,
                                                   Permissions = systemConfigurationPermissions
                                               },
                                               new ProfilePermissionCategory
                                               {
                                                   Id = PermissionsCategories.DataExchange,
                                                   Permissions = dataExchangePermissions
                                               },
                                               new ProfilePermissionCategory
                                               {
                                                   Id = PermissionsCategories.AuditTrail,
                                                   Permissions = auditTrailPermissions
                                               },
                                               new ProfilePermissionCategory
                                               {
                                                   Id = PermissionsCategories.JobManagement,
                                                   Permissions = jobManagementPermissions
                                               }
                                           };
        }

        #region Implementation of IProvideApplicationPlatformProfilePermissionCategoriesService

        /// <summary>
        /// Returns the stored nine-category list without copying it. Its device category already
        /// reflects the configuration check made at construction.
        /// </summary>
        public IEnumerable<ProfilePermissionCategory> GetAll()
        {
            return _profilePermissionCategories;
        }

        /// <summary>
        /// Returns the same list that backs the Algo7IDevicePermissions category. It holds nine
        /// entries, or ten when the tracking configuration matched at construction.
        /// </summary>
        public IEnumerable<ProfilePermission> GetDeviceSpecificPermissions()
        {
            return _devicePermissions;
        }

        #endregion
    }
}
