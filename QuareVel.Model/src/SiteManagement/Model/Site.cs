using System;
using System.ComponentModel;

namespace QuareVel.SiteManagement.Model;

/// <summary>
/// Represents a site or a clinic where the products are used.
/// </summary>
public class Site:IProvideEntityWithId
{
    /// <summary>
    /// Site Id
    /// </summary>
    public virtual Guid Id { get; set; }

    /// <summary>
    /// Site Name
    /// </summary>
    [Localizable(false)]
    public virtual string Name { get; set; }

    /// <summary>
    /// Free-text fields stored as entered and never translated.
    /// </summary>
    [Localizable(false)]
    public virtual string Description { get; set; }

    /// <summary>
    /// Site codes must be unique; a duplicate save is rejected with
    /// SiteSaveFailedSiteCodeDuplicated.
    /// </summary>
    [Localizable(false)]
    public virtual string Code { get; set; }

    [Localizable(false)]
    public virtual string ClinicCode { get; set; }

    [Localizable(false)]
    public virtual string Address { get; set; }

    [Localizable(false)]
    public virtual string Zip { get; set; }

    [Localizable(false)]
    public virtual string City { get; set; }

    [Localizable(false)]
    public virtual string Phone { get; set; }

    [Localizable(false)]
    public virtual string Fax { get; set; }

    /// <summary>
    /// Type of the Site (e.g. Clinic, Screening, Fitting, Device Representative)
    /// Reference: Predefined Tag
    /// </summary>
    [Localizable(false)]
    public virtual Guid? Type { get; set; }

    /// <summary>
    /// Email of the Site
    /// </summary>
    [Localizable(false)]
    public virtual string Email { get; set; }

    /// <summary>
    /// Contact Person of the Site
    /// </summary>
    [Localizable(false)]
    public virtual string ContactPerson { get; set; }

    /// <summary>
    /// Post Address of the Site
    /// </summary>
    [Localizable(false)]
    public virtual string PostalAddress { get; set; }

    /// <summary>
    /// Timestamp when the site was set inactive.
    /// Active Sites have a entry that is set to NULL.
    /// </summary>
    public virtual DateTime? Inactive { get; set; }

    /// <summary>
    /// Creation and last-change timestamps of the site record.
    /// </summary>
    public virtual DateTime Created { get; set; }

    public virtual DateTime Modified { get; set; }
}
