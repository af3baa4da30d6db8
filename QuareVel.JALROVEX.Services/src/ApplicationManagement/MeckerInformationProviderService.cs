/*
 * Produces the flash data block that describes the PC software: a software-type marker and a
 * revision number chosen from the application system and branding. Each value is serialized as a
 * ushort field and the two are concatenated. Get picks the pair, serializes the type field first
 * and the version field second, and returns the bytes. For two of the systems, GetRevisionNumber
 * derives the revision from a dotted version string.
 */
namespace QuareVel.JALROVEX.Services.ApplicationManagement;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.Logger.Contracts.Services;
using Services.Model;
using ApplicationSystem = QuareVel.ApplicationManagement.Model.ApplicationSystem;
using ApplicationBranding = QuareVel.ApplicationManagement.Model.ApplicationBranding;

class MeckerInformationProviderService : IProvideMeckerInformationService
{
    private readonly ILogger _logger;
    private readonly IApplicationSystemInformationService _applicationSystemInformationService;
    private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;

    /// <summary>
    /// Initializes a new instance of the <see cref="MeckerInformationProviderService"/> class.
    /// </summary>
    public MeckerInformationProviderService(ILogFactoryService logFactoryService,
                                            IApplicationSystemInformationService applicationSystemInformationService,
                                            ISerializeDeviceRawDataService deviceRawDataSerializationService)
    {
        if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

        _applicationSystemInformationService = applicationSystemInformationService ??
                                               throw new ArgumentNullException(
                                                   nameof(applicationSystemInformationService));
        _deviceRawDataSerializationService = deviceRawDataSerializationService ??
                                             throw new ArgumentNullException(
                                                 nameof(deviceRawDataSerializationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Retrieves flash data for mecker.
    /// </summary>
    /// <returns> A tuple that indicates if the requested data are available (<see langword="true"/>) and a byte array that has the requested information. </returns>
    public (bool, byte[]) Get()
    {
        try
        {
            var applicationInformation = _applicationSystemInformationService.Get();
            // Both default to 0, so an unlisted application system, or Mira with an unlisted
            // branding, serializes as marker 0 and revision 0.
            var marker = 0;
            var revision = 0;

            switch (applicationInformation.ApplicationSystem)
            {
                case ApplicationSystem.Mira:
                    switch (applicationInformation.ApplicationBranding)
                    {
                        case ApplicationBranding.QuareVel:
                            marker = 1; // Cal classic build
                            revision = 7957;
                            break;
                        // Mira with Biologic branding sets only the marker, so its revision stays
                        // 0.
                        case ApplicationBranding.Biologic:
                            marker = 6; // Cal build
                            break;
                    }
                    break;
                case ApplicationSystem.PathTrack:
                    marker = 3; // Anna build
                    revision = 4623;
                    break;
                case ApplicationSystem.NoRa:
                    marker = 5; // Martha build
                    revision = 8000;
                    break;
                case ApplicationSystem.AlgoLink:
                    marker = 7; // Cora build
                    // The revision is derived from the version string rather than fixed; see
                    // GetRevisionNumber.
                    revision = GetRevisionNumber(applicationInformation.Version);
                    break;
                case ApplicationSystem.QLink:
                    marker = 8; // Cal2 build
                    revision = GetRevisionNumber(applicationInformation.Version);
                    break;
            }

            var calVersion = revision;

            // Fields are serialized and appended in this order, so the resulting bytes hold the
            // software type before the version.
            var buildInfoData = _deviceRawDataSerializationService.Serialize<ushort>(UniqueFieldNumber.PcSoftwareType, (ushort)marker);
            var software2Data = _deviceRawDataSerializationService.Serialize<ushort>(UniqueFieldNumber.PcSoftwareVersion, (ushort)calVersion);

            var flashData = new List<byte>();
            AppendData(buildInfoData, ref flashData);
            AppendData(software2Data, ref flashData);

            var data = flashData.ToArray();

            // The flag is true whenever this method returns, because failures are rethrown rather
            // than reported as false.
            return (true, data);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while creating mecker data.");
            // Rethrows after logging so callers see the original exception.
            throw;
        }
    }

    private void AppendData(byte[] data, ref List<byte> flashData)
    {
        if(data == null) throw new ArgumentNullException(nameof(data));
        if(flashData == null) throw new ArgumentNullException(nameof(flashData));

        flashData?.AddRange(data);
    }

    /// <summary>
    /// Packs up to the first three dot-separated parts into two digits each, clamping any part
    /// above 99 to 99, then clamps the combined number to 65535. For example, "3.12.5" gives
    /// "031205", which is 31205, while "2023.4.1" gives "990401", which exceeds 65535 and becomes
    /// 65535.
    /// </summary>
    private ushort GetRevisionNumber(string softwareVersion)
    {
        // Null or empty versions give revision 0.
        if (string.IsNullOrEmpty(softwareVersion)) return 0;

        var versionNumbers = softwareVersion.Split('.').Take(3).ToList();

        var revisionNumber = new StringBuilder();
        foreach (var year in versionNumbers)
        {
            // Parts that are not valid ushort numbers are skipped, so "1.x.2" yields "0102", which
            // is 102.
            if (ushort.TryParse(year, out ushort yearInt))
            {
                if (yearInt > 99) yearInt = 99;
                revisionNumber.Append($"{yearInt:00}");
            }
        }

        // Parsing fails when no part was numeric, because the builder is then empty, and the
        // method returns 0.
        if (ulong.TryParse(revisionNumber.ToString(), out ulong revision))
        {
            if (revision > 65535) return 65535;
            return (ushort)revision;
        }

        return 0;
    }
}
