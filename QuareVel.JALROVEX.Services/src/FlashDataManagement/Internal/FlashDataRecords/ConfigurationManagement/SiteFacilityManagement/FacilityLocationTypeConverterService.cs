/*
 * Turns device facility information into two flash record lists: facility records, sorted by order
 * number, each pointing to up to four location types by id, and one record for each distinct
 * location type found across all facilities. Both kinds of record take their creation date from
 * the injected date-time service, which is read again for each record. Converting flash records
 * back to facilities or location types throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.SiteFacilityManagement;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Dto.SiteFacilityManagement;
using QuareVel.FacilityManagement.Model;
using QuareVel.LocationManagement.Model;
using QuareVel.JALROVEX.Model.FlashDataRecords.SiteManagement;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.SiteFacilityManagement;

/// <inheritdoc />
internal class FacilityLocationTypeConverterService : IConvertFacilityLocationTypeService
{
    /// <summary>
    /// Supplies the CreationDate stamped on every produced record.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;

    public FacilityLocationTypeConverterService(IProvideDateTimeInformation dateTimeInformationService) =>
        _dateTimeInformationService = dateTimeInformationService ??
                                      throw new ArgumentNullException(nameof(dateTimeInformationService));

    /// <inheritdoc />
    public (IEnumerable<FacilityFlashRecord>, IEnumerable<LocationTypeFlashRecord>) Convert(
        IEnumerable<DtoDeviceFacilityInformation> facilityLocationTypeInformation)
    {
        var deviceFacilities = new List<FacilityFlashRecord>();
        var deviceLocationTypes = new List<LocationTypeFlashRecord>();

        // Reuses the input when it is already an array, so the sequence is enumerated only once.
        var informationArray = facilityLocationTypeInformation as DtoDeviceFacilityInformation[] ??
                               facilityLocationTypeInformation.ToArray();
        // Null entries, null facilities and null order numbers give null keys, which sort first;
        // OrderBy is stable, so equal order numbers keep their input order.
        informationArray = informationArray.OrderBy(x => x?.Facility?.OrderNumber).ToArray();
        foreach (var information in informationArray)
        {
            // Entries without a facility produce no facility record, but their location types are
            // still collected below.
            if (information?.Facility != null)
            {
                // Each slot holds the location type at that position, or null when the list is
                // shorter or that entry is null; for example, three location types leave
                // LocationType3 null, and a fifth or later one gets no slot.
                var facility = new FacilityFlashRecord()
                {
                    PrimaryRecordId = information.Facility.Id,
                    Name = information.Facility.Name,
                    Code = information.Facility.Code,
                    LocationType0 = information.LocationTypes?.Skip(0).Take(1).FirstOrDefault()?.Id,
                    LocationType1 = information.LocationTypes?.Skip(1).Take(1).FirstOrDefault()?.Id,
                    LocationType2 = information.LocationTypes?.Skip(2).Take(1).FirstOrDefault()?.Id,
                    LocationType3 = information.LocationTypes?.Skip(3).Take(1).FirstOrDefault()?.Id,
                    CreationDate = _dateTimeInformationService.Now,
                };

                deviceFacilities.Add(facility);
            }
        }

        // Flattens all facilities' location types, drops null entries and entries without an Id,
        // and sorts by OrderNumber; Distinct uses LocationType equality, so one instance shared by
        // several facilities yields a single record.
        var locationTypes = informationArray.SelectMany(x => x?.LocationTypes ?? Enumerable.Empty<LocationType>())
            .Where(lt => lt is { Id: { } })
            .OrderBy(lt => lt.OrderNumber).Distinct().ToList();

        foreach (var locationType in locationTypes)
        {
            if (locationType != null)
            {
                LocationTypeFlashRecord deviceLocationType = new()
                {
                    PrimaryRecordId = locationType.Id,
                    Name = locationType.Name,
                    CreationDate = _dateTimeInformationService.Now,
                };

                deviceLocationTypes.Add(deviceLocationType);
            }
        }

        // Both lists are returned as built, in facility order and location type order
        // respectively.
        return (deviceFacilities, deviceLocationTypes);
    }

    /// <inheritdoc />
    public IEnumerable<Facility> Convert(IEnumerable<FacilityFlashRecord> deviceFacilities) =>
        throw new NotSupportedException();

    /// <inheritdoc />
    public IEnumerable<LocationType> Convert(IEnumerable<LocationTypeFlashRecord> deviceLocationTypes) =>
        throw new NotSupportedException();
}
