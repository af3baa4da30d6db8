/*
 * Persisted header for one data exchange. It carries plugin, type, site, user and component
 * references and owns its list of DataExchangeEntity rows and entity change sets. It can also link
 * to a DataIntegrationRequest.
 */
using System;
using System.Collections.Generic;
using QuareVel.DataIntegrationManagement.Model;
using QuareVel.EntityChangeManagement.Model;

namespace QuareVel.DataExchangeManagement.Model
{
    public class DataExchangeTransmission
    {
        public virtual Guid Id { get; set; }
        public virtual Guid DataExchangePluginId { get; set; }
        public virtual short DataExchangeType { get; set; }

        /// <summary>
        /// Typed view over the stored short. The getter casts without checking, so a stored number
        /// with no matching member comes back as an unnamed enum value. The setter narrows the enum
        /// value to short.
        /// </summary>
        public DataExchangeType EDataExchangeType
        {
            get => (DataExchangeType) DataExchangeType;
            set => DataExchangeType = (short) value;
        }

        public virtual Guid? SiteId { get; set; }
        public virtual string Information { get; set; }
        public virtual Guid? ComponentId { get; set; }
        public virtual Guid? ComponentEntityReferenceId { get; set; }
        public virtual Guid UserId { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual DateTime? Modified { get; set; }
        public virtual List<DataExchangeEntity> DataExchangeEntities { get; set; }
        public virtual List<EntityChangeSet> EntityChanges { get; set; }
        public virtual DataIntegrationRequest DataIntegrationRequest { get; set; }
    }
}
