/*
 * Builds the statistics home screen's navigation state: two navigation bar entries, each pairing a
 * caption, an icon converted from a resource bitmap and an injected view, plus an initial
 * selection and a ribbon layout flag. The constructor rejects null dependencies, fills the
 * entries, sets the selection, then reads the ribbon flag from the system information service.
 */
using System.Windows.Media;

using DevExpress.Mvvm;

using QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Statistic.Views;
using QuareVel.ANNA.Modules.Statistic.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.UserInterface.Wpf.Common.Converters;
using StringResources = QuareVel.ANNA.Modules.Statistic.Resources.StringResources;

namespace QuareVel.ANNA.Modules.Statistic.ViewModels
{
    internal class StatisticHomeViewModel : ViewModelBase, IStatisticHomeViewModel
    {
        public bool RibbonControlIsSimplified { get; }

        public IEnumerable<NavigationBarItemModel> NavigationBarItems
        {
            get => GetProperty(() => NavigationBarItems);
            // The setter is private, so only this class can replace the entry list.
            private set => SetProperty(() => NavigationBarItems, value);
        }

        public string SelectedNavigationBarValue
        {
            get => GetProperty(() => SelectedNavigationBarValue);
            set => SetProperty(() => SelectedNavigationBarValue, value);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this converter is ready when the
        /// constructor calls GetImageSource.
        /// </summary>
        private readonly BitmapToBitmapImageConverter _bitmapToBitmapImageConverter = new();

        public StatisticHomeViewModel(
            IPatientStatisticView patientStatisticView,
            IExaminerStatisticView examinerStatisticView,
            IApplicationSystemInformationService applicationSystemInformationService)
        {
            if (patientStatisticView == null)
            {
                throw new ArgumentNullException(nameof(patientStatisticView));
            }

            if (examinerStatisticView == null)
            {
                throw new ArgumentNullException(nameof(examinerStatisticView));
            }

            if (applicationSystemInformationService == null)
            {
                throw new ArgumentNullException(nameof(applicationSystemInformationService));
            }

            NavigationBarItems = new[]
            {
                new NavigationBarItemModel("PatientScreening")
                {
                    Caption = StringResources.Statistics_NavigationBarItemModel_PatientStatistic_Caption,
                    Glyph = GetImageSource(IconResources.Patient32),
                    View = patientStatisticView as System.Windows.Controls.UserControl
                },
                new NavigationBarItemModel("UserStatistics")
                {
                    Caption = StringResources.Statistics_NavigationBarItemModel_UserStatistic_Caption,
                    Glyph = GetImageSource(IconResources.Profile_Manage2),
                    View = examinerStatisticView as System.Windows.Controls.UserControl
                }
            };
            // The selected value is the patient entry's caption, not its name "PatientScreening".
            SelectedNavigationBarValue = StringResources.Statistics_NavigationBarItemModel_PatientStatistic_Caption;

            // Falls back to true, meaning a simplified ribbon, when either the capabilities object
            // or its flag is null.
            RibbonControlIsSimplified = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.UseSimplifiedRibbon ?? true;
        }

        private ImageSource GetImageSource(System.Drawing.Bitmap icon)
        {
            // The converter is called directly with no parameter and invariant culture, and its
            // result is cast to ImageSource.
            return (ImageSource)_bitmapToBitmapImageConverter.Convert(icon, typeof(ImageSource), null, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
