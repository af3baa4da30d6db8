namespace QuareVel.SystemConfigurationManagement.Model;

/// <summary>
/// System-wide settings; the seed providers overwrite the language when initialization names one.
/// </summary>
public class CommonSystemConfiguration
{
    public string SystemLanguage { get; set; } = "en";
}
