namespace QuareVel.DataExchangeManagement.Model
{
    using QuareVel.InstrumentManagement.Contracts.Model;

    using System;

    /// <summary>
    ///     Contains all information about DataExchanegPreset
    /// </summary>
    public class DataExchangeConfigurationPreset : IProvideEntityWithId
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public virtual Guid Id { get; set; }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public virtual string Name { get; set; }

        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public virtual string Description { get; set; }

        /// <summary>
        /// Gets or sets the  dataExchangeSystem type id.
        /// </summary>
        /// <value>The type id.</value>
        public virtual Guid DataExchangeSystemTypeId { get; set; }

        /// <summary>
        ///     Gets or sets the ConfigurationBlob
        /// </summary>
        public virtual string ConfigurationBlob { get; set; }

        /// <summary>
        ///     Gets or sets the timestamp when the preset created.
        /// </summary>
        /// <value>The created.</value>
        public virtual DateTime Created { get; set; }

        /// <summary>
        ///     Gets or sets the timestamp when the preset modified.
        /// </summary>
        /// <value>The modified.</value>
        public virtual DateTime Modified { get; set; }

        /// <summary>
        ///     Gets or sets timestamp when the preset added as favorite
        /// </summary>
        public virtual DateTime? FavoriteTimeStamp { get; set; }

        #endregion
    }
}
