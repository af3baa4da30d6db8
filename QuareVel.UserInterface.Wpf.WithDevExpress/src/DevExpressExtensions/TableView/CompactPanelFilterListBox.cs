using System.Windows;
using System.Windows.Controls;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.DevExpressExtensions.TableView
{
	public class CompactPanelFilterListBox : ListBox
	{
		#region Member Variables
        
        private static readonly DependencyProperty TableViewProperty = DependencyProperty.Register("TableView", typeof(DevExpress.Xpf.Grid.DataViewBase), typeof(CompactPanelFilterListBox));
		
		#endregion Member Variables

        #region Properties

        public DevExpress.Xpf.Grid.DataViewBase TableView
		{
			// The setter accepts any DataViewBase, but the getter casts to TableView, so a view of
			// any other type throws on read.
			get { return (DevExpress.Xpf.Grid.TableView) GetValue(TableViewProperty); }
			set { SetValue(TableViewProperty, value); }
		}
		
		#endregion Properties

		#region Methods

        // Use a custom container to facilitate changing the compact filter's current value.
        // One of the container's features is to prevent certain changes in the filter.
        protected override DependencyObject GetContainerForItemOverride()
		{
			// Every generated item container is a CompactPanelFilterListBoxItem, which asks the
			// table view before changing the selection.
			return new CompactPanelFilterListBoxItem(this);
		}

		// override this function so that it always returns `true` for our custom container type
		protected override bool IsItemItsOwnContainerOverride(object item)
        {
	        // Items that are not already this container type get wrapped, so selection always
	        // passes through the veto check.
	        return item is CompactPanelFilterListBoxItem;
        }
		
		#endregion Methods
	}
}
