namespace QuareVel.Nora.Model
{
    /// <summary>
    /// NoRa's own section of its configuration file; it holds no settings yet.
    /// </summary>
    public class AppConfiguration
    {
    }
}
