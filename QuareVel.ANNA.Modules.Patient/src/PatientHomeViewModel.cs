/*
 * Builds the patient home's navigation bar with one Patients item. The item's view is the injected
 * IPatientListView, and its glyph is a bitmap resource converted to a WPF ImageSource. The
 * constructor also preselects that item by its caption. Both properties go through the DevExpress
 * GetProperty/SetProperty pair, so bindings are told when they change.
 */
using QuareVel.ANNA.Modules.Contracts.Patient;
using QuareVel.ANNA.Modules.Patient.Resources;
using QuareVel.ANNA.Modules.Contracts.Patient.Views;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.UserInterface.Wpf.Common.Converters;
using DevExpress.Mvvm;
using System.Collections.Generic;
using System.Windows.Media;
using StringResources = QuareVel.ANNA.Modules.Patient.Resources.StringResources;

namespace QuareVel.ANNA.Modules.Patient;

public class PatientHomeViewModel : ViewModelBase, IPatientHomeViewModel
{
    private readonly BitmapToBitmapImageConverter _bitmapToBitmapImageConverter = new();

    /// <summary>
    /// The setter is private, so only the constructor sets the item list.
    /// </summary>
    public IEnumerable<NavigationBarItemModel> NavigationBarItems { get => GetProperty(() => NavigationBarItems); private set => SetProperty(() => NavigationBarItems, value); }
    public string SelectedNavigationBarValue { get => GetProperty(() => SelectedNavigationBarValue); set => SetProperty(() => SelectedNavigationBarValue, value); }

    public PatientHomeViewModel(IPatientListView patientListView)
    {
        NavigationBarItems = new[]
        {
            new NavigationBarItemModel("Patients")
            {
                Caption = StringResources.Patient_NavigationBarItemModel_Patients_Caption,
                Glyph = GetImageSource(IconResources.Print_All_Details),
                View = patientListView as System.Windows.Controls.UserControl
            }
        };

        // Selection uses the localized caption string, not the "Patients" value passed to the
        // item's constructor.
        SelectedNavigationBarValue = StringResources.Patient_NavigationBarItemModel_Patients_Caption;
    }

    private ImageSource GetImageSource(System.Drawing.Bitmap icon)
    {
        // The converter is called with invariant culture and a null parameter. The direct cast
        // throws if the result is not an ImageSource.
        return (ImageSource)_bitmapToBitmapImageConverter.Convert(icon, typeof(ImageSource), null, System.Globalization.CultureInfo.InvariantCulture);
    }
}
