/*
 * Describes one entry in the grid's compact filter panel that can carry a badge. ShowBadge and
 * BadgeContent are WPF dependency properties, so bindings can observe the badge state. EditValue
 * and DisplayValue are plain properties required by the DevExpress ICustomItem contract.
 */
using System.Windows;
using DevExpress.Xpf.Editors;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.DevExpressExtensions.TableView
{
    public class BadgedCompactModeFilterItem : DependencyObject, ICustomItem
    {
        #region Properties

        public static readonly DependencyProperty ShowBadgeProperty = DependencyProperty.Register("ShowBadge", typeof(bool), typeof(BadgedCompactModeFilterItem), new PropertyMetadata(true));
        public bool ShowBadge
        {
            get
            {
                // ShowBadge defaults to true when it has never been set. The fallback to false
                // here only takes effect if the stored value is null.
                return (bool)(GetValue(ShowBadgeProperty) ?? false);
            }
            set
            {
                SetValue(ShowBadgeProperty, value);
            }
        }

        public static readonly DependencyProperty BadgeContentProperty = DependencyProperty.Register("BadgeContent", typeof(object), typeof(BadgedCompactModeFilterItem), new PropertyMetadata(null));
        public object BadgeContent
        {
            get
            {
                return GetValue(BadgeContentProperty);
            }
            set
            {
                SetValue(BadgeContentProperty, value);
            }
        }
        
        public object EditValue { get; set; }

        public object DisplayValue { get; set; }
        
        #endregion Properties
    }
}
