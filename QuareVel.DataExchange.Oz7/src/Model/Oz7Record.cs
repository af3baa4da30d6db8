/*
 * Holds one row of the Oz export. The class attribute ties it to the Oz data exchange system, and
 * each property with DataExchangeColumn is an output column; string columns carry a MaxLength. The
 * test timestamp is split into six ushort fields. PatientId and AudiologyTestId have no column
 * attribute and hold the internal IDs copied from the export DTO.
 */
using System;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.DataExchange.Oz7.Model;

[DataExchangeRecordAttribute(dataExchangeSystem: DataExchangeSystem.Oz)]
public class Oz7Record
{
  public Guid PatientId { get; set; }
  public Guid? AudiologyTestId { get; set; }

  [DataExchangeColumn(MaxLength = 30)] public string? Name { get; set; }
  [DataExchangeColumn(MaxLength = 30)] public string? MedicalNumber { get; set; }
  [DataExchangeColumn] public ushort Month { get; set; }
  [DataExchangeColumn] public ushort Day { get; set; }
  [DataExchangeColumn] public ushort Year { get; set; }
  [DataExchangeColumn] public ushort Hour { get; set; }
  [DataExchangeColumn] public ushort Minute { get; set; }
  [DataExchangeColumn] public ushort Second { get; set; }
  [DataExchangeColumn(MaxLength = 1)] public string? Side { get; set; }
  [DataExchangeColumn] public ushort Result { get; set; }
  [DataExchangeColumn] public ushort TestType { get; set; }
  [DataExchangeColumn(MaxLength = 20)] public string? Reserved { get; }
}
