/*
 * Maps one record of the pediatrician pick list to twelve nullable string columns. The exchange
 * column attributes give each column its identifier and maximum length. Unlike the other pick-list
 * records, it has no order number, and Show is its only display column.
 */
#region Using Directives

using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// One line of the tracking system's pediatrician pick list, in this column order, without a
/// header line.
/// </summary>
[DataExchangeRecord(DataExchangeSystem.HiTrack)]
public class HiTrackPediatrician
{
    /// <summary>
    /// PE_ID allows four characters, one more than the three-character codes of the audiologist,
    /// screener and hospital lists.
    /// </summary>
    [DataExchangeColumn(Identifier = "PE_ID", MaxLength = 4)]
    public string? Id { get; set; }

    [DataExchangeColumn(Identifier = "LAST", MaxLength = 20)]
    public string? Surname { get; set; }

    [DataExchangeColumn(Identifier = "FIRST", MaxLength = 15)]
    public string? Forename { get; set; }

    [DataExchangeColumn(Identifier = "ORG", MaxLength = 50)]
    public string? Organization { get; set; }

    [DataExchangeColumn(Identifier = "ADD", MaxLength = 30)]
    public string? Address1 { get; set; }

    [DataExchangeColumn(Identifier = "ADD2", MaxLength = 30)]
    public string? Address2 { get; set; }

    [DataExchangeColumn(Identifier = "CITY", MaxLength = 16)]
    public string? City { get; set; }

    /// <summary>
    /// STATE holds at most two characters.
    /// </summary>
    [DataExchangeColumn(Identifier = "STATE", MaxLength = 2)]
    public string? State { get; set; }

    [DataExchangeColumn(Identifier = "ZIP", MaxLength = 10)]
    public string? Zip { get; set; }

    [DataExchangeColumn(Identifier = "PHONE1", MaxLength = 13)]
    public string? Phone1 { get; set; }

    [DataExchangeColumn(Identifier = "PHONE2", MaxLength = 13)]
    public string? Phone2 { get; set; }

    /// <summary>
    /// The other pick lists document "Y" as the shown value of this column.
    /// </summary>
    [DataExchangeColumn(Identifier = "SHOW", MaxLength = 1)]
    public string? Show { get; set; }
}
