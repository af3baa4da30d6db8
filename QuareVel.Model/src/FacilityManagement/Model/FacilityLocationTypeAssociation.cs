// ReSharper disable once CheckNamespace
namespace QuareVel.FacilityManagement.Model
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;

    #endregion

    /// <summary>
    ///     An <see cref="Facility" />'s location type association defines the type of the location of
    ///     all sub-locations.
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1309:Field names should not begin with underscore",
        Justification = "Nhibernate Code")]
    public class FacilityLocationTypeAssociation
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets the facility id.
        /// </summary>
        /// <value>The facility id.</value>
        public virtual Guid FacilityId { get; set; }

        /// <summary>
        ///     Gets or sets the location type id.
        /// </summary>
        /// <value>The location type id.</value>
        public virtual Guid LocationTypeId { get; set; }

        #endregion
    }
}
