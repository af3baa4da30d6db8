// ReSharper disable once CheckNamespace
namespace QuareVel.InstrumentManagement.Model
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    ///     An instrument user association defines which instrument
    ///     can be handled by a user.
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1309:Field names should not begin with underscore",
        Justification = "Nhibernate Code")]
    public class InstrumentUserAssociation
    {
        /// <summary>
        ///     Gets or sets the instrument id.
        /// </summary>
        /// <value>The instrument id.</value>
        public virtual Guid? InstrumentId { get; set; }

        /// <summary>
        ///     Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public virtual Guid? UserId { get; set; }
    }
}
