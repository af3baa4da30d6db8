// ReSharper disable once CheckNamespace
namespace QuareVel.InstrumentManagement.Model
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    ///     An instrument facility association defines which instrument
    ///     can be handled by a user.
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1309:Field names should not begin with underscore",
        Justification = "Nhibernate Code")]
    public class InstrumentFacilityAssociation
    {
        /// <summary>
        ///     Gets or sets the instrument id.
        /// </summary>
        /// <value>The instrument id.</value>
        public virtual Guid? InstrumentId { get; set; }

        /// <summary>
        ///     Gets or sets the facility id.
        /// </summary>
        /// <value>The facility id.</value>
        public virtual Guid? FacilityId { get; set; }

        /// <summary>
        ///     Gets or sets the instrument.
        /// </summary>
        public virtual Instrument Instrument { get; set; }

        /// <summary>
        ///     Gets or sets the facility.
        /// </summary>
        public virtual FacilityManagement.Model.Facility Facility { get; set; }
    }
}
