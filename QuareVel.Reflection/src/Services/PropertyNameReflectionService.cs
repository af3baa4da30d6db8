using QuareVel.Reflection.Contracts.Services;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuareVel.Reflection.Services
{
    // Don't add ImplementationName value, this service can be replaced by an external library
    internal class PropertyNameReflectionService : IProvidePropertyNameReflectionService
    {
        #region Public

        #region Methods

        /// <summary>
        /// Maps each public property of T by name. If a derived type hides a property with new,
        /// both properties share a name and ToDictionary throws on the duplicate key.
        /// </summary>
        public Dictionary<string, PropertyInfo> Get<T>()
        {
            Dictionary<string, PropertyInfo> returnValue = typeof(T).GetProperties().ToDictionary(p => p.Name, p => p);

            return returnValue;
        }

        #endregion

        #endregion
    }
}
