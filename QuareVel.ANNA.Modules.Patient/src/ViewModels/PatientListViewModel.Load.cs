using System;
using System.Globalization;
using System.Windows.Media;

namespace QuareVel.ANNA.Modules.Patient.ViewModels;

public partial class PatientListViewModel
{
    /// <summary>
    /// Loads the list for the selected load option. LoadBusinessEntities resets _manualReset; it is
    /// set again when the load ends, so Refresh, LoadAsync and PrepareLogoff waiting on it go on.
    /// </summary>
    private async void Load()
    {
        try
        {
            await LoadBusinessEntities();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while loading patients.");
            IsWaiting = false;
        }
        finally
        {
            _manualReset.Set();
        }
    }

    private ImageSource GetImageSource(System.Drawing.Bitmap icon)
    {
        return (ImageSource)_bitmapToBitmapImageConverter.Convert(icon, typeof(ImageSource), null, CultureInfo.InvariantCulture);
    }
}
