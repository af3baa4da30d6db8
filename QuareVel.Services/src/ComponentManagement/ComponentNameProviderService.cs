/*
 * Maps a fixed set of component ids to their localized display names and returns null for any id
 * not in the table.
 */
using System;
using System.Collections.Generic;
using QuareVel.Resources;

namespace QuareVel.ComponentManagement
{
    internal class ComponentNameProviderService : IProvideComponentNameService
    {
        #region IProvideComponentNameService

        /// <summary>
        /// A lookup miss yields null rather than an exception, so callers must handle an unknown
        /// component id themselves.
        /// </summary>
        public String Get(Guid componentId)
        {
            // Delegate to pre-initialized dictionary with component names.
            String result;
            return this._componentNames.TryGetValue(componentId, out result) ? (result) : (null);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Filled once when the instance is created, so the names are read from the string
        /// resources at that moment. The collection initializer calls Add, so two entries sharing
        /// an id would make construction throw ArgumentException.
        /// </summary>
        private readonly Dictionary<Guid, String> _componentNames = new Dictionary<Guid, String>()
        {
            { Signatures.ComponentPatientTestManagement, StringResources.ComponentName_PatientAndTestManagement },
            { Signatures.ComponentPatientTestConfigurationManagement, StringResources.ComponentNamePatientManagementConfiguration },
            { Signatures.ComponentSystemConfiguration, StringResources.ComponentNameSystemConfiguration },
            { Signatures.ComponentUserProfileManagement, StringResources.ComponentNameUserAndProfileManagement },
            { Signatures.ComponentSiteFacilityManagement, StringResources.ComponentNameSiteAndFacilityManagement },
            { Signatures.ComponentInstrumentManagement, StringResources.ComponentNameDeviceManagement },
            { Signatures.ComponentDataExchange, StringResources.ComponentNameDataExchangeManagement },
            { Signatures.ComponentMiscellaneous, StringResources.ComponentNameMiscellaneous }
        };

        #endregion
    }
}
