/*
 * Derives from the WPF ListBox and adds no members of its own.
 */
namespace QuareVel.Nora.PatientViewer
{
    public class AdvancedListBox : System.Windows.Controls.ListBox
    {
    }
}
