/*
 * Turns a module name into display text drawn from the string resources. A fixed dictionary maps
 * known module names to one or more resource keys; GetUserInterfaceStringByModuleName looks the
 * name up and passes the key list to GetResourceName. GetResourceName resolves each key in the
 * requested culture through a lazily obtained ResourceManager and hands each non-blank text to the
 * injected string-builder service with a single-space separator. When the name is unknown, or none
 * of its keys yields text, the input name itself comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;
using QuareVel.ANNA.UserInterface.Contracts.Application.Services;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.ANNA.UserInterface.Infrastructure;

namespace QuareVel.ANNA.UserInterface.Services
{
    /// <summary>
    /// Internal, so it is visible only inside this assembly and any assemblies it grants access to.
    /// The mapping table and the Lazy resource manager are instance fields, so each instance builds
    /// its own table.
    /// </summary>
    internal class ModuleNameUserInterfaceStringProviderService : IProvideModuleNameUserInterfaceStringService
    {
        /// <summary>
        /// Used only to append each resolved text to the builder; the constructor rejects null, so
        /// GetResourceName calls it without a check.
        /// </summary>
        private readonly IProvideStringBuilderExtensionsService _stringBuilderService;
        /// <summary>
        /// Maps ModuleNames values to the resource keys whose texts make up the display string, in
        /// append order. Most entries hold one key; the Configuration entries of PatientManagement,
        /// Devices, UsersAndProfiles and SitesAndFacilities, and all four SystemConfiguration
        /// entries, hold two. The SubMenu_SystemConfiguration key is shared by those four entries.
        /// Messages, About and Help map to ToolTip keys, and ConnectedDevice maps to a key with a
        /// different prefix. Lookup uses the default ordinal, case-sensitive comparer, so the name
        /// must match exactly. Because the initializer calls Add, two equal ModuleNames values
        /// would throw ArgumentException at construction.
        /// </summary>
        private readonly Dictionary<string, IEnumerable<string>> _moduleNamesDictionary = new()
                                                                                          {
                                                                                              {
                                                                                                  ModuleNames.Patients, new List<string>
                                                                                                                        {
                                                                                                                            "ProvideModuleMenuItemsService_NavigationMenu_Patients_Content"
                                                                                                                        }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.Statistics, new List<string>
                                                                                                                          {
                                                                                                                              "ProvideModuleMenuItemsService_NavigationMenu_Statistics_Content"
                                                                                                                          }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.AuditTrail, new List<string>
                                                                                                                          {
                                                                                                                              "ProvideModuleMenuItemsService_NavigationMenu_AuditTrail_Content"
                                                                                                                          }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.PatientManagementPredefinedComments, new List<string>
                                                                                                                                                    {
                                                                                                                                                        "ProvideModuleMenuItemsService_NavigationSubMenu_PatientManagement_PredefinedComments_Content"
                                                                                                                                                    }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.PatientManagementRiskFactors, new List<string>
                                                                                                                                             {
                                                                                                                                                 "ProvideModuleMenuItemsService_NavigationSubMenu_PatientManagement_RiskFactors_Content"
                                                                                                                                             }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.PatientManagementConfiguration, new List<string>
                                                                                                                                              {
                                                                                                                                                  "ProvideModuleMenuItemsService_NavigationSubMenu_PatientManagement_Configuration_Content",
                                                                                                                                                  "ProvideModuleMenuItemsService_SubMenu_PatientManagement_Content"
                                                                                                                                              }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.DevicesDevices, new List<string>
                                                                                                                              {
                                                                                                                                  "ProvideModuleMenuItemsService_NavigationSubMenu_Devices_Devices_Content"
                                                                                                                              }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.DevicesAbrPresets, new List<string>
                                                                                                                                 {
                                                                                                                                     "ProvideModuleMenuItemsService_NavigationSubMenu_Devices_ABRPresets_Content"
                                                                                                                                 }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.DevicesDpoaePresets, new List<string>
                                                                                                                                   {
                                                                                                                                       "ProvideModuleMenuItemsService_NavigationSubMenu_Devices_DPOAEPresets_Content"
                                                                                                                                   }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.DevicesAssrPresets, new List<string>
                                                                                                                                  {
                                                                                                                                      "ProvideModuleMenuItemsService_NavigationSubMenu_Devices_AssrPresets_Content"
                                                                                                                                  }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.DevicesAepsPresets, new List<string>
                                                                                                                                  {
                                                                                                                                      "ProvideModuleMenuItemsService_NavigationSubMenu_Devices_AepsPresets_Content"
                                                                                                                                  }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.DevicesConfiguration, new List<string>
                                                                                                                                    {
                                                                                                                                        "ProvideModuleMenuItemsService_NavigationSubMenu_Devices_Configuration_Content",
                                                                                                                                        "ProvideModuleMenuItemsService_NavigationSubMenu_Devices_Devices_Content"
                                                                                                                                    }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.UsersAndProfilesUsers, new List<string>
                                                                                                                                     {
                                                                                                                                         "ProvideModuleMenuItemsService_NavigationSubMenu_UsersAndProfiles_Users_Content"
                                                                                                                                     }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.UsersAndProfilesProfiles, new List<string>
                                                                                                                                        {
                                                                                                                                            "ProvideModuleMenuItemsService_NavigationSubMenu_UsersAndProfiles_Profiles_Content"
                                                                                                                                        }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.UsersAndProfilesConfiguration, new List<string>
                                                                                                                                             {
                                                                                                                                                 "ProvideModuleMenuItemsService_NavigationSubMenu_UsersAndProfiles_Configuration_Content",
                                                                                                                                                 "ProvideModuleMenuItemsService_SubMenu_UsersAndProfiles_Content"
                                                                                                                                             }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.SitesAndFacilitiesSites, new List<string>
                                                                                                                                       {
                                                                                                                                           "ProvideModuleMenuItemsService_NavigationSubMenu_SitesAndFacilities_Sites_Content"
                                                                                                                                       }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.SitesAndFacilitiesFacilities, new List<string>
                                                                                                                                            {
                                                                                                                                                "ProvideModuleMenuItemsService_NavigationSubMenu_SitesAndFacilities_Facilities_Content"
                                                                                                                                            }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.SitesAndFacilitiesLocations, new List<string>
                                                                                                                                           {
                                                                                                                                               "ProvideModuleMenuItemsService_NavigationSubMenu_SitesAndFacilities_Locations_Content"
                                                                                                                                           }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.SitesAndFacilitiesConfiguration, new List<string>
                                                                                                                                               {
                                                                                                                                                   "ProvideModuleMenuItemsService_NavigationSubMenu_SitesAndFacilities_Configuration_Content",
                                                                                                                                                   "ProvideModuleMenuItemsService_SubMenu_SitesAndFacilities_Content"
                                                                                                                                               }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.DataExchangeConfiguration, new List<string>
                                                                                                                                         {
                                                                                                                                             "ProvideModuleMenuItemsService_SubMenu_DataExchange_Content"
                                                                                                                                         }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.PersonalSettings, new List<string>
                                                                                                                                {
                                                                                                                                    "ProvideModuleMenuItemsService_NavigationMenu_PersonalSettings_Content"
                                                                                                                                }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.SystemConfigurationCommon, new List<string>
                                                                                                                                         {
                                                                                                                                             "ProvideModuleMenuItemsService_NavigationSubMenu_SystemConfiguration_Common_Content",
                                                                                                                                             "ProvideModuleMenuItemsService_SubMenu_SystemConfiguration_Content"
                                                                                                                                         }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.SystemConfigurationReport, new List<string>
                                                                                                                                         {
                                                                                                                                             "ProvideModuleMenuItemsService_NavigationSubMenu_SystemConfiguration_Report_Content",
                                                                                                                                             "ProvideModuleMenuItemsService_SubMenu_SystemConfiguration_Content"
                                                                                                                                         }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.SystemConfigurationFeature, new List<string>
                                                                                                                                          {
                                                                                                                                              "ProvideModuleMenuItemsService_NavigationSubMenu_SystemConfiguration_Feature_Content",
                                                                                                                                              "ProvideModuleMenuItemsService_SubMenu_SystemConfiguration_Content"
                                                                                                                                          }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.SystemConfigurationAuditTrail, new List<string>
                                                                                                                                             {
                                                                                                                                                 "ProvideModuleMenuItemsService_NavigationSubMenu_SystemConfiguration_AuditTrail_Content",
                                                                                                                                                 "ProvideModuleMenuItemsService_SubMenu_SystemConfiguration_Content"
                                                                                                                                             }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.Messages, new List<string>
                                                                                                                        {
                                                                                                                            "ProvideModuleMenuItemsService_NavigationMenu_Messages_ToolTip"
                                                                                                                        }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.About, new List<string>
                                                                                                                     {
                                                                                                                         "ProvideModuleMenuItemsService_NavigationMenu_About_ToolTip"
                                                                                                                     }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.Help, new List<string>
                                                                                                                    {
                                                                                                                        "ProvideModuleMenuItemsService_NavigationMenu_UserManual_ToolTip"
                                                                                                                    }
                                                                                              },
                                                                                              {
                                                                                                  ModuleNames.ConnectedDevice, new List<string>
                                                                                                  {
                                                                                                      "ModuleNameUserInterfaceStringService_NavigationMenu_ConnectedDevice_ModuleName"
                                                                                                  }
                                                                                              }
                                                                                          };

        /// <summary>
        /// Defers reading StringResources.ResourceManager until the first lookup that reaches
        /// GetString. A Lazy created this way uses its default thread-safe mode, so concurrent
        /// first calls run the factory once per instance and share the result.
        /// </summary>
        private readonly Lazy<ResourceManager> _lazyResourceManager =
            new(() => StringResources.ResourceManager);

        /// <summary>
        /// Only the string-builder service is injected; the table and the resource manager come
        /// from field initializers, which run before this body.
        /// </summary>
        public ModuleNameUserInterfaceStringProviderService(IProvideStringBuilderExtensionsService stringBuilderService)
        {
            // A null argument fails here at construction instead of as a NullReferenceException at
            // the first lookup that finds text to append.
            _stringBuilderService = stringBuilderService ?? throw new ArgumentNullException(nameof(stringBuilderService));
        }

        /// <summary>
        /// Returns the display text for moduleName in cultureInfo, or moduleName unchanged when
        /// nothing resolves. moduleName must not be null, because Dictionary.TryGetValue throws
        /// ArgumentNullException for a null key. cultureInfo goes straight to
        /// ResourceManager.GetString, where null means the current UI culture.
        /// </summary>
        public string GetUserInterfaceStringByModuleName(string moduleName, CultureInfo cultureInfo)
        {
            // Stays null when the name is not in the table or its list is null; both cases reach
            // the fallback below.
            string resourceName = null;

            if (_moduleNamesDictionary.TryGetValue(moduleName, out var resourceNames))
            {
                // The built-in table holds no null lists, but the check sends such an entry to the
                // fallback instead of letting GetResourceName enumerate null.
                if (resourceNames != null)
                {
                    // Example: for ModuleNames.SystemConfigurationReport the list holds the Report
                    // sub-menu key, then the shared SystemConfiguration sub-menu key. If both
                    // resolve, both texts are appended in that order. If neither resolves, an
                    // empty string comes back.
                    resourceName = GetResourceName(resourceNames, cultureInfo);
                }
            }

            // Whitespace-only text counts as nothing resolved, the same test GetResourceName
            // applies to each part. Example: a name not in the table leaves resourceName null, and
            // a known name whose keys all miss gives "", so both return the input name.
            if (string.IsNullOrWhiteSpace(resourceName))
            {
                return moduleName;
            }

            // Despite the variable name, this holds the resolved display text built from the
            // resources, not a resource key.
            return resourceName;
        }

        /// <summary>
        /// Resolves the keys in list order and passes each non-blank text to AppendWithSeparator
        /// with a single-space separator. It returns the builder's content, which is an empty
        /// string when no key yields text.
        /// </summary>
        private string GetResourceName(IEnumerable<string> resourceNames, CultureInfo cultureInfo)
        {
            // A new builder on each call, so no text carries over from an earlier lookup.
            var sb = new StringBuilder();

            // The list order decides the order of the parts; the caller has already ruled out a
            // null list.
            foreach (string resourceName in resourceNames)
            {
                // Blank keys are skipped instead of being passed to GetString, which throws
                // ArgumentNullException for a null name.
                if (!string.IsNullOrWhiteSpace(resourceName))
                {
                    // GetString looks in cultureInfo and then in its parent cultures down to the
                    // neutral resources, and returns null when the key exists in none of them. It
                    // can throw MissingManifestResourceException when no usable resource set is
                    // found. The first call here also runs the Lazy factory.
                    string str = _lazyResourceManager.Value.GetString(resourceName, cultureInfo);

                    // Null or whitespace texts are dropped so that they never reach the builder.
                    // Example: for SystemConfigurationAuditTrail, if only the shared
                    // SystemConfiguration key resolves, only that one text is appended.
                    if (!string.IsNullOrWhiteSpace(str))
                    {
                        // The builder passed in is the one returned below, so whatever this call
                        // writes into it becomes the result.
                        _stringBuilderService.AppendWithSeparator(sb, " ", str);
                    }
                }
            }

            // An empty result tells the caller to fall back to the module name.
            return sb.ToString();
        }
    }
}
