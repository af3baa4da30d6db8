/*
 * Contract for facilities and location types: one DTO sequence is split into facility and location
 * type flash records, returned as a named tuple, and each record kind converts back into its own
 * model.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.SiteManagement;
using QuareVel.Dto.SiteFacilityManagement;
using QuareVel.FacilityManagement.Model;
using QuareVel.LocationManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.SiteFacilityManagement;

public interface IConvertFacilityLocationTypeService
{
    (IEnumerable<FacilityFlashRecord> deviceFacilities, IEnumerable<LocationTypeFlashRecord> deviceLocationTypes) Convert(IEnumerable<DtoDeviceFacilityInformation> facilityLocationTypeInformation);
    /// <summary>
    /// The three Convert overloads differ only in parameter type, so the static element type of the
    /// argument picks the direction.
    /// </summary>
    IEnumerable<Facility> Convert(IEnumerable<FacilityFlashRecord> deviceFacilities);
    IEnumerable<LocationType> Convert(IEnumerable<LocationTypeFlashRecord> deviceLocationTypes);
}
