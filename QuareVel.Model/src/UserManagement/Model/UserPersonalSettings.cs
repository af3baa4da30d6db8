/*
 * Holds one user's patient loading choices, starting from the same values
 * UserManagementConfiguration uses for its defaults.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.UserManagement.Model;

public class UserPersonalSettings
{
    public DataLoadOption PatientDataLoadOption { get; set; } = DataLoadOption.AutoLoadLast7Days;

    public bool PatientDataLoadOptionIncludeWorklist { get; set; } = true;

    public bool PatientSelectLinkedTests { get; set; } = true;

}
