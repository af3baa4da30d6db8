namespace QuareVel.JobManagement
{
  /// <summary>
  /// Configuration elements of the module that apply to the entire
  /// installation.
  /// </summary>
  public class JobManagementConfiguration
  {
    /// <summary>
    /// Set to true to automatically inform users, e.g. using pop-ups, about
    /// failed or cancelled maintenance jobs.
    /// </summary>
    public bool InformUsersAboutIncompleteJobs { get; set; }

    /// <summary>
    /// Defaults to informing users, so an installation has to switch this off explicitly.
    /// </summary>
    public JobManagementConfiguration()
    {
      this.InformUsersAboutIncompleteJobs = true;
    }
  }
}
