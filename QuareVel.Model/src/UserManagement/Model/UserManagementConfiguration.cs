/*
 * Holds user management settings with these constructor defaults: management active, transfer to
 * device on, three failed logins allowed, a lock time span, no password complexity, no default
 * profile or auto-login user, and patient load defaults.
 */
using System;
using QuareVel.PatientManagement.Model;

namespace QuareVel.UserManagement.Model;

public class UserManagementConfiguration
{
    public UserManagementConfiguration()
    {
        this.IsUserManagementActive = true;
        this.TransferUsersAndPermissionsToDevice = true;
        this.MaximumFailedLogins = 3;
        // 900000 ms divided by 60000 ms per minute gives 15 minutes.
        this.UserAccountLockingTimeSpanMs = 900000;
        this.PasswordComplexity = PasswordComplexity.None;
        this.DefaultUserProfileId = new Guid?();
        this.AutoLoginUserId = new Guid?();
        this.DefaultPatientDataLoadOption = DataLoadOption.AutoLoadLast7Days;
        this.DefaultPatientDataLoadOptionIncludeWorklist = true;
        this.DefaultPatientSelectLinkedTests = true;
    }

    public bool IsUserManagementActive { get; set; }

    public bool TransferUsersAndPermissionsToDevice { get; set; }

    public int MaximumFailedLogins { get; set; }

    public int UserAccountLockingTimeSpanMs { get; set; }

    public PasswordComplexity PasswordComplexity { get; set; }

    public Guid? DefaultUserProfileId { get; set; }

    public Guid? AutoLoginUserId { get; set; }

    /// <summary>
    /// These three patient defaults match the starting values in UserPersonalSettings.
    /// </summary>
    public DataLoadOption DefaultPatientDataLoadOption { get; set; }

    public bool DefaultPatientDataLoadOptionIncludeWorklist { get; set; }

    public bool DefaultPatientSelectLinkedTests { get; set; }
}
