/*
 * Carries export settings: a selection number preset to 8 and a directory left null until set.
 */
namespace QuareVel.DataExchange.Oz7.Contracts.Model;

public class Oz7ExportConfigurationSetting
{
    public Oz7ExportConfigurationSetting()
    {
        ExportSelection = 8;
    }

    public int ExportSelection { get; set; }
    public string ExportDirectory { get; set; }
}
