/*
 * Lists message identifiers for site handling: a category id, save and delete failures,
 * configuration save failures and general data failures, each a new Guid built on every read.
 */
using System;

namespace QuareVel.SiteManagement.Model;

public static class SiteManagementMessageIds
{
    public static Guid CategoryId => new Guid("B74E80E7-3723-4C02-ABB8-FDBFE9E03ECD");

    public static Guid SiteSaveFailedSiteCodeDuplicated => new Guid("7750039F-A549-43F7-81FC-26FC93CFF1A6");

    /// <summary>
    /// Each of the three delete failures names a different kind of record still using the site, so
    /// each blocking case has its own id.
    /// </summary>
    public static Guid DeleteSiteFailedSiteInUseByFacility => new Guid("E3FDAB0E-D876-45EA-A0BF-5603E6B12B2B");
    public static Guid DeleteSiteFailedSiteInUseByUser => new Guid("200105D0-185E-45A9-A33C-EDD0F2BCEE59");
    public static Guid DeleteSiteFailedSiteInUseByInstrument => new Guid("BFDD19D4-4CCE-4877-97E5-9A8D6941872A");

    public static Guid SaveSiteAndFacilityManagementConfigurationFailure => new Guid("B52C9C82-46E2-4DE9-8992-19939B774F0E");

    public static Guid DataStoreFailureSaveSystemConfiguration => new Guid("21894A1A-D95F-4ECF-9C72-0C67DEBA162C");

    public static Guid GeneralDatabaseFailure => new Guid("050834B6-7769-4A7C-BE82-472E5AFCB5D6");
    public static Guid ConcurrencyFailure => new Guid("EBFF978A-93BF-4919-ADAC-8557276702ED");

}
