#region Using Directives

using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// One line of the tracking system's screener pick list: code, name, order number and
/// whether it is shown ("Y"), in this column order, without a header line.
/// </summary>
[DataExchangeRecord(DataExchangeSystem.HiTrack)]
public class HiTrackScreener
{
    [DataExchangeColumn(Identifier = "SCRN_ID", MaxLength = 3)]
    public string? Code { get; set; }

    [DataExchangeColumn(Identifier = "NAME", MaxLength = 50)]
    public string? Fullname { get; set; }

    [DataExchangeColumn(Identifier = "ORDER", MaxLength = 5)]
    public short OrderNumber { get; set; }

    [DataExchangeColumn(Identifier = "SHOW", MaxLength = 1)]
    public string? Show { get; set; }
}
