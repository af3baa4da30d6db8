/*
 * Builds a fixed catalogue of AccuScreen profile permissions once, in the constructor, and hands
 * the same objects back on every call. Each permission is a ProfilePermission with only its Id
 * set, and the permissions are grouped into seven ProfilePermissionCategory entries, each with a
 * category Id and a list. GetAll returns the whole catalogue. GetDeviceSpecificPermissions returns
 * the AccuScreen device list, and that list is the same instance held by the
 * AccuScreenDevicePermissions category, so the two methods expose shared state. The constructor
 * takes no dependencies and reads no configuration, so every instance produces identical content.
 */
using System.Collections.Generic;

using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.AccuScreen;
using QuareVel.JobManagement;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Model;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ProfileManagement.Services.PlatformProfilePermissions
{
    /// <summary>
    /// Has no inputs, so the categories and permissions it reports never vary between runs or
    /// environments. This sets it apart from the Algo7i provider below, which adds one device
    /// permission depending on the loaded tracking system configuration.
    /// </summary>
    internal class AccuScreenApplicationPlatformProfilePermissionCategoriesProviderService : IProvideApplicationPlatformProfilePermissionCategoriesService
    {
        /// <summary>
        /// Holds a List typed as IEnumerable. GetAll returns this same instance on every call
        /// without copying it, so any change made through a cast would be seen by every later
        /// caller.
        /// </summary>
        private readonly IEnumerable<ProfilePermissionCategory> _profilePermissionCategories;
        /// <summary>
        /// Kept as a field, unlike the other category lists, because GetDeviceSpecificPermissions
        /// returns it directly. The same list object is also placed in the
        /// AccuScreenDevicePermissions category, so adding an entry here changes both results.
        /// </summary>
        private readonly List<ProfilePermission> _accuScreenPermissions;

        /// <summary>
        /// Builds each category's permission list in a local variable first and then assembles them
        /// into _profilePermissionCategories at the end. After construction the local lists can be
        /// reached only through their categories. The one exception is the device list, which is
        /// also reachable through its own field.
        /// </summary>
        public AccuScreenApplicationPlatformProfilePermissionCategoriesProviderService()
        {
            // Four instrument permissions for the DeviceManagement category. ConfigureTestModules
            // is part of this set here, but the Algo7i provider leaves it out, so the two
            // platforms do not grant the same instrument rights.
            var deviceManagementPermissions = new List<ProfilePermission>
                                              {
                                                  new ProfilePermission
                                                  {
                                                      // Only Id is assigned. Every other property of
                                                      // ProfilePermission keeps its default value, so
                                                      // consumers can tell permissions apart by Id alone.
                                                      Id = InstrumentManagementPermissions.AddAndEditInstruments
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = InstrumentManagementPermissions.ConfigureTestModules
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

            // Nine patient permissions for the PatientsAndTests category. This includes
            // ReAssignTests, which the Algo7i set lacks. The Algo7i set in turn has
            // EditPatientDemographicsLayout and ViewStatistics, which are absent here.
            var patientsAndTestsPermissions = new List<ProfilePermission>
                                              {
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagementPermissions.AddPatients
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagementPermissions.EditPatients
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagementPermissions
                                                          .MaintainComments
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagementPermissions
                                                          .ConfigurePatientManagement
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagementPermissions.DeletePatients
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagementPermissions
                                                          .DeletePatientsWithoutTests
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagementPermissions.ReAssignTests
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagementPermissions
                                                          .MaintainRiskIndicators
                                                  },
                                                  new ProfilePermission
                                                  {
                                                      Id = PatientManagementPermissions.ViewPatients
                                                  }
                                              };

            // Seven site and facility permissions, covering add/edit, configure, delete and view.
            // Location permissions are not included for this platform, although the Algo7i
            // provider includes them.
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
                                                                   .ViewFacilities
                                                           },
                                                           new ProfilePermission
                                                           {
                                                               Id = SiteFacilityManagementPermissions
                                                                   .ViewSites
                                                           }
                                                       };

            // Two permissions, edit and view, for the SystemConfigurations category. They are the
            // same pair as on the Algo7i platform.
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

            // Four AccuScreen-only permissions: edit patients, delete patients, execute basic and
            // enhanced tests, and execute quick tests. This list is fixed; unlike Algo7i, no entry
            // depends on configuration. It is assigned before _profilePermissionCategories is
            // built because the category initializer below reads this field. Moving the assignment
            // after that initializer would leave the category's Permissions null.
            _accuScreenPermissions = new List<ProfilePermission>
                                     {
                                         new ProfilePermission
                                         {
                                             // These Ids come from AccuScreenPermissions rather
                                             // than PatientManagementPermissions. The device-level
                                             // patient rights are therefore separate entries from
                                             // the general ones in patientsAndTestsPermissions.
                                             Id = AccuScreenPermissions.AccuScreenEditPatients
                                         },
                                         new ProfilePermission
                                         {
                                             Id = AccuScreenPermissions.AccuScreenDeletePatients
                                         },
                                         new ProfilePermission
                                         {
                                             Id = AccuScreenPermissions
                                                 .AccuScreenExecuteBasicAndEnhancedTests
                                         },
                                         new ProfilePermission
                                         {
                                             Id = AccuScreenPermissions.AccuScreenExecuteQuickTests
                                         }
                                     };

            // Eight user and profile permissions for the UsersAndProfiles category. The set is
            // identical to the Algo7i one.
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

            // A single-entry list, so the JobManagement category holds exactly one permission.
            var jobManagementPermissions = new List<ProfilePermission>
                                           {
                                               new ProfilePermission
                                               {
                                                   Id = JobManagementPermissions
                                                       .RunMaintenanceJobs
                                               }
                                           };

            // Seven categories. Their order here is the order GetAll yields them:
            // PatientsAndTests, AccuScreenDevicePermissions, SitesAndFacilities, UsersAndProfiles,
            // DeviceManagement, SystemConfigurations and JobManagement. This platform has no
            // DataExchange or AuditTrail category.
            _profilePermissionCategories = new List<ProfilePermissionCategory>
                                           {
                                               new ProfilePermissionCategory
                                               {
                                                   // Each category's Permissions points at the list
                                                   // built above rather than a copy. A later change to
                                                   // one of those lists would appear in the category.
                                                   Id = PermissionsCategories.PatientsAndTests,
                                                   Permissions = patientsAndTestsPermissions
                                               },
                                               new ProfilePermissionCategory
                                               {
                                                   Id = PermissionsCategories
                                                       .AccuScreenDevicePermissions,
                                                   Permissions = _accuScreenPermissions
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
                                                   Id = PermissionsCategories.JobManagement,
                                                   Permissions = jobManagementPermissions
                                               }
                                           };
        }

        #region Implementation of IProvideApplicationPlatformProfilePermissionCategoriesService

        /// <summary>
        /// Returns the catalogue built in the constructor, with no lazy loading and no copying.
        /// Repeated calls give the same instance, always with seven categories.
        /// </summary>
        public IEnumerable<ProfilePermissionCategory> GetAll()
        {
            return _profilePermissionCategories;
        }

        /// <summary>
        /// Returns the same four-entry list that sits in the AccuScreenDevicePermissions category.
        /// Callers get the device permissions without having to search GetAll for that category Id.
        /// </summary>
        public IEnumerable<ProfilePermission> GetDeviceSpecificPermissions()
        {
            return _accuScreenPermissions;
        }

        #endregion
    }
}
