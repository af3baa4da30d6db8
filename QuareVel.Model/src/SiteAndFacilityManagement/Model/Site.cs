/*
 * Holds one site's record as plain settable properties: identifying, address and contact values
 * tagged as data exchange columns, two untagged timestamps, and collections linking the site to
 * facilities, location types, instruments, tests, documents, patients, integration requests and
 * users. It has no logic of its own; callers fill and read every value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using System.ComponentModel;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FacilityManagement.Model;
using QuareVel.LocationManagement.Model;

namespace QuareVel.SiteAndFacilityManagement.Model
{
    /// <summary>
    /// The record attribute marks the class for the data exchange description, and each column
    /// attribute below marks a property that takes part in it.
    /// </summary>
    [DataExchangeRecord]
    public class Site
    {
        #region mapped database columns

        /// <summary>
        /// The explicit name maps Id to the exchange column "SiteId"; the other columns pass no
        /// name.
        /// </summary>
        [DataExchangeColumn("SiteId")]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Localizable(false) tells tooling not to treat these values as text for translation.
        /// </summary>
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Name { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Description { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Code { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string ClinicCode { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Address { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Zip { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string City { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Phone { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Fax { get; set; }

        /// <summary>
        /// Nullable, so a site may have no type; it is a Guid, not a string, yet carries the same
        /// Localizable(false) attribute.
        /// </summary>
        [DataExchangeColumn]
        [Localizable(false)]
        public virtual Guid? Type { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string Email { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string ContactPerson { get; set; }

        [DataExchangeColumn]
        [Localizable(false)]
        public virtual string PostalAddress { get; set; }

        [DataExchangeColumn]
        public virtual DateTime? Inactive { get; set; }

        /// <summary>
        /// Created and Modified carry no column attribute, so they stay out of the data exchange
        /// set.
        /// </summary>
        public virtual DateTime Created { get; set; }

        public virtual DateTime Modified { get; set; }

        #endregion

        #region navigation properties

        /// <summary>
        /// Every member is virtual, so a derived type can override it; nothing here creates these
        /// collections, so they are null until assigned.
        /// </summary>
        public virtual ObservableCollection<Facility> Facilities { get; set; }

        public virtual ObservableCollection<LocationType> LocationTypes { get; set; }

        public virtual ObservableCollection<QuareVel.InstrumentManagement.Model.Instrument> Instruments { get; set; }

        public virtual ObservableCollection<QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation> AudiologyTestInformations { get; set; }

        public virtual ObservableCollection<QuareVel.DocumentManagement.Model.Document> Documents { get; set; }

        public virtual ObservableCollection<QuareVel.PatientManagement.Model.Patient> BirthPatients { get; set; }

        public virtual ObservableCollection<QuareVel.PatientManagement.Model.PatientSiteFacilityAssociation> SitePatientsAssociations { get; set; }

        public virtual ObservableCollection<QuareVel.DataIntegrationManagement.Model.DataIntegrationRequest> DataIntegrationRequests { get; set; }

        public virtual ObservableCollection<QuareVel.UserManagement.Model.UserSiteAssociation> UserSiteAssociations { get; set; }

        public virtual ObservableCollection<QuareVel.DocumentManagement.Model.DocumentSiteAssociation> DocumentSiteAssociations { get; set; }

        public virtual ObservableCollection<QuareVel.PatientManagement.Model.PatientStatusInformation> PatientStatusInformations { get; set; }

        #endregion
    }
}
