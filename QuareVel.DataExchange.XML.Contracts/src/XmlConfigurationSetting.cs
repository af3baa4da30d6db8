/*
 * Carries import and export settings as plain mutable properties with no validation; optional
 * values stay null, flags false and ExportSelection zero until set.
 */
namespace QuareVel.DataExchange.XML.Contracts.Model;

public class XmlConfigurationSetting
{
    public bool IsImport { get; set; }
    public Guid? DefaultUserProfileId { get; set; } = null;
    public string? DefaultUserPassword { get; set; } = null;
    public string? ImportDirectory { get; set; } = null;
    public bool IsExport { get; set; }
    public int ExportSelection { get; set; }
    public string? ExportDirectory { get; set; } = null;
}
