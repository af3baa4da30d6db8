/*
 * Holds three nullable flags for save, delete and update prompts, all set to true by the
 * constructor.
 */
using System.Diagnostics;

namespace QuareVel.SystemConfigurationManagement.Model;

[DebuggerDisplay("Save: {this.SaveConfirmation} / Update: {this.UpdateWarning} / Delete: {this.DeleteConfirmation}")]
public class DataConfirmationSystemConfiguration
{
    public bool? SaveConfirmation { get; set; }

    public bool? DeleteConfirmation { get; set; }

    public bool? UpdateWarning { get; set; }

    public DataConfirmationSystemConfiguration()
    {
        // Nullable bool is a struct, so each assignment copies true and the three properties stay
        // independent of each other.
        bool? nullable = new bool?(true);
        this.UpdateWarning = nullable;
        bool? nullable2 = nullable;
        this.DeleteConfirmation = nullable2;
        bool? nullable3 = nullable2;
        this.SaveConfirmation = nullable3;
    }
}
