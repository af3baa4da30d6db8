using System;

namespace QuareVel.SiteManagement.Model;

/// <summary>
/// Permission IDs that the SiteFacilityManagement module uses.
/// </summary>
public static class SiteFacilityManagementPermissions
{
    /// <summary>
    /// Permission presenting the right to 
    /// view all defined Sites
    /// </summary>
    public static readonly Guid ViewSites = new Guid("322E47A8-B502-4535-966F-E08D6914C536");

    /// <summary>
    /// Permission presenting the right to 
    /// add and edit Sites
    /// </summary>
    public static readonly Guid AddAndEditSites = new Guid("9C2874CB-2529-4fc9-8144-AF69BD526161");

    /// <summary>
    /// Permission presenting the right to 
    /// delete Sites
    /// </summary>
    public static readonly Guid DeleteSites = new Guid("482C1981-94DC-4c5c-B425-D13DF14EF7CA");

    /// <summary>
    /// Permission presenting the right to 
    /// view Facilities
    /// </summary>
    public static readonly Guid ViewFacilities = new Guid("DD30B85E-4877-4293-8D1D-59F00EF03256");

    /// <summary>
    /// Permission presenting the right to 
    /// add and edit Facilities
    /// </summary>
    public static readonly Guid AddAndEditFacilities = new Guid("16DD1F67-0117-4e88-BAF6-5E15009A134F");

    /// <summary>
    /// Permission presenting the right to 
    /// delete Facilities
    /// </summary>
    public static readonly Guid DeleteFacilities = new Guid("BABBAB6E-2E3A-4f6f-A48F-9AD2E44D9795");

    /// <summary>
    /// Permission presenting the right to 
    /// view Locations
    /// </summary>
    public static readonly Guid ViewLocations = new Guid("CDE1F9CA-BA5E-45F2-A575-CF7160811A76");

    /// <summary>
    /// Permission presenting the right to 
    /// add and edit Locations
    /// </summary>
    public static readonly Guid AddAndEditLocations = new Guid("B1FD123F-B737-4317-968B-CA73AF20FBF1");

    /// <summary>
    /// Permission presenting the right to 
    /// delete Locations
    /// </summary>
    public static readonly Guid DeleteLocations = new Guid("4A0091F3-5A2A-409D-93BA-1A83E5C0580E");

    /// <summary>
    /// Permission presenting the right to 
    /// configure the SiteAndFacilityManagement module 
    /// </summary>
    public static readonly Guid ConfigureSiteFacilityManagement = new Guid("991D165C-A702-4729-8B30-5898E3CEAB2B");
}
