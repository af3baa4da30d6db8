#region Using Directives

using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// One line of the tracking system's race type pick list: code, name, order number and
/// whether it is shown ("Y"), in this column order, without a header line.
/// </summary>
[DataExchangeRecord(DataExchangeSystem.HiTrack)]
public class HiTrackRaceType
{
    [DataExchangeColumn(Identifier = "RACE", MaxLength = 2)]
    public string? Code { get; set; }

    [DataExchangeColumn(Identifier = "NAME", MaxLength = 50)]
    public string? Fullname { get; set; }

    [DataExchangeColumn(Identifier = "ORDER", MaxLength = 5)]
    public short? OrderNumber { get; set; }

    [DataExchangeColumn(Identifier = "SHOW", MaxLength = 1)]
    public string? Show { get; set; }
}
