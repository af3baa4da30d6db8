namespace QuareVel.FacilityManagement.Model
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using QuareVel.InstrumentManagement.Contracts.Model;

    #endregion

    /// <summary>
    ///     Contains all information about a facility.
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1309:Field names should not begin with underscore",
        Justification = "Nhibernate Code")]
    public class Facility : IProvideEntityWithId
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public virtual Guid Id { get; set; }

        /// <summary>
        ///     Gets or sets the related site
        /// </summary>
        /// <value>The site.</value>
        public virtual Guid? SiteId { get; set; }

        /// <summary>
        ///     Gets or sets the name of the facility.
        /// </summary>
        /// <value>The name.</value>
        public virtual string Name { get; set; }

        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public virtual string Description { get; set; }

        /// <summary>
        ///     Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public virtual string Code { get; set; }

        /// <summary>
        ///     Gets or sets the clinic code.
        /// </summary>
        /// <value>The clinic code.</value>
        [Localizable(false)]
        public virtual string ClinicCode { get; set; }

        /// <summary>
        ///     Gets or sets the inactive since.
        /// </summary>
        /// <value>The inactive since.</value>
        public virtual DateTime? Inactive { get; set; }

        /// <summary>
        ///     Gets or sets the position number used to determine the sorting order on the user interface.
        /// </summary>
        /// The position number used to determine the sorting order on the user interface.
        public virtual int? OrderNumber { get; set; }

        /// <summary>
        ///     Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        [Localizable(false)]
        public virtual string Address { get; set; }

        /// <summary>
        ///     Gets or sets the zip code.
        /// </summary>
        /// <value>The zip code.</value>
        [Localizable(false)]
        public virtual string Zip { get; set; }

        /// <summary>
        ///     Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        [Localizable(false)]
        public virtual string City { get; set; }

        /// <summary>
        ///     Gets or sets the phone number.
        /// </summary>
        /// <value>The phone.</value>
        [Localizable(false)]
        public virtual string Phone { get; set; }

        /// <summary>
        ///     Gets or sets the fax number.
        /// </summary>
        /// <value>The fax number.</value>
        [Localizable(false)]
        public virtual string Fax { get; set; }

        /// <summary>
        ///     Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [Localizable(false)]
        public virtual Guid? Type { get; set; }

        /// <summary>
        ///     Gets or sets the email address.
        /// </summary>
        /// <value>The email address.</value>
        [Localizable(false)]
        public virtual string Email { get; set; }

        /// <summary>
        ///     Gets or sets the related contact person.
        /// </summary>
        /// <value>The contact person.</value>
        [Localizable(false)]
        public virtual string ContactPerson { get; set; }

        /// <summary>
        ///     Gets or sets the created.
        /// </summary>
        /// <value>The created.</value>
        public virtual DateTime Created { get; set; }

        /// <summary>
        ///     Gets or sets the modified.
        /// </summary>
        /// <value>The modified.</value>
        public virtual DateTime Modified { get; set; }

        #endregion
    }
}
