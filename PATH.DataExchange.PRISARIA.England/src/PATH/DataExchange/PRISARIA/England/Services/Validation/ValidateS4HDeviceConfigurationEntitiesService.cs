/*
 * Checks a configuration result set received from S4H and reports it invalid, with the
 * MissingUsers message, when it contains no User entities. This is the only rule checked, so the
 * flag is false exactly when the error list is non-empty.
 */
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using QuareVel.DataExchange.Contracts.Services.Configuration;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.UserManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Validation
{
    internal class ValidateS4HDeviceConfigurationEntitiesService : IValidateConfigurationDataExchangeContentService
    {
        public (bool, IEnumerable<string>) IsValid(IDataExchangeResultSet dataExchangeResultSet)
        {
            var isValid = true;
            var validationErrors = new List<string>();

            if (!dataExchangeResultSet.GetEntities<User>().Any())
            {
                validationErrors.Add(EspResources.DeviceConfiguration_MissingUsers);
                isValid = false;
            }

            return (isValid, validationErrors);
        }
    }
}
