/*
 * Makes a click on a compact filter list entry ask the owning table view for permission before the
 * entry becomes selected, so FilterItemChanging handlers can veto the filter change.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.DevExpressExtensions.TableView
{
	public class CompactPanelFilterListBoxItem : ListBoxItem
	{
        #region Member Variables
 
        readonly CompactPanelFilterListBox _listBox;
 
		#endregion Member Variables

		#region Constructor
		
        public CompactPanelFilterListBoxItem(CompactPanelFilterListBox listBox)
		{
			this._listBox = listBox;
		}
		
		#endregion Constructor
		
		#region Eventhandling Methods
        
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs args)
        {
            // If the list box is missing or its TableView is some other view type, nothing is
            // raised and Cancel stays false, so the click selects the item.
            var tableView = this._listBox?.TableView as FocusedRowChangingTableView;

            var e = new CancelEventArgs();
            tableView?.RaiseFilterItemChangingEvent(e);

            if (!e.Cancel)
            {
                this.IsSelected = true;
            }
            
            // The click is always marked handled, so the default ListBoxItem click selection never
            // runs and a veto holds.
            args.Handled = true;
        }
		
		#endregion Eventhandling Methods
	}
}
