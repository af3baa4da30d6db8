/*
 * Nine export parts, numbered 0 through 8 in declaration order.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Exporter;

internal enum HiTrackExportPart
{
    Risk,
    LocationType,
    Pediatrician,
    Audiologist,
    Screener,
    Hospital,
    NurseryType,
    PredefinedComments,
    RaceType
}
