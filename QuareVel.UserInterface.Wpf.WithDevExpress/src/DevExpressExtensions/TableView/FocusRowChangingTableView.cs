/*
 * Extends the DevExpress TableView so that a change of the focused row can be vetoed or redirected
 * before it happens, and so that the search panel editor's enabled state follows a property on the
 * view. The static constructor registers IsSearchPanelEditorEnabled and overrides the metadata of
 * the inherited FocusedRowHandle and SearchControl properties. New handles then pass through a
 * coercion callback, and new search controls through a change callback. Coercion raises
 * FocusedRowChanging with a FocusedRowCancelEventArgs, and the view keeps whatever handle the
 * handler's choices produce. FilterItemChanging is raised from outside by the compact filter list
 * items.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.DevExpressExtensions.TableView
{
    public class FocusedRowCancelEventArgs : CancelEventArgs
    {
        #region Properties

        public int NewRowHandle { get; }

        public int OldRowHandle { get; }

        /// <summary>
        /// When a handler sets this and does not cancel, the requested handle is reduced by one and
        /// that row also becomes the selected item.
        /// </summary>
        public bool FocusPreviousRow { get; set; }
        
        #endregion Properties
        
        #region Constructor
        
        public FocusedRowCancelEventArgs(int oldRowHandle, int newRowHandle)
        {
            this.OldRowHandle = oldRowHandle;
            this.NewRowHandle = newRowHandle;
        }
        
        #endregion Constructor
    }
    
    public delegate void FocusedRowCanceledEventHandler(object sender, FocusedRowCancelEventArgs e);
    
    // Raising events when active focused row is changing.
    // https://supportcenter.devexpress.com/ticket/details/t708446/raising-events-when-active-focused-row-is-changing
    
    public class FocusedRowChangingTableView : DevExpress.Xpf.Grid.TableView
    {
        #region Member Variables

        public static DependencyProperty IsSearchPanelEditorEnabledProperty;
        
        #endregion Member Variables
        
        #region Constructor

        static FocusedRowChangingTableView()
        {
            IsSearchPanelEditorEnabledProperty = DependencyProperty.Register("IsSearchPanelEditorEnabled", typeof(bool), typeof(FocusedRowChangingTableView));
            // The default handle is int.MinValue, and a null base value is passed through without
            // coercion.
            FocusedRowHandleProperty?.OverrideMetadata(typeof(FocusedRowChangingTableView), new FrameworkPropertyMetadata(
                int.MinValue, 
                null, (d, e) => e is null ? null : (d as FocusedRowChangingTableView)?.CoerceFocusedRowHandle((int)e)));
            SearchControlProperty?.OverrideMetadata(typeof(FocusedRowChangingTableView), new FrameworkPropertyMetadata(null, (s, e) => (s as FocusedRowChangingTableView)?.SearchControlChanged(e)));
        }

        #endregion Constructor
        
        #region Properties

        public bool IsSearchPanelEditorEnabled
        {
            get => (bool)(GetValue(IsSearchPanelEditorEnabledProperty) ?? false);
            set => SetValue(IsSearchPanelEditorEnabledProperty, value);
        }

        #endregion Properties
        
        #region Events

        public event FocusedRowCanceledEventHandler? FocusedRowChanging;
        
        public event CancelEventHandler? FilterItemChanging;
        
        #endregion Events

        #region Private Methods

        private void SearchControlChanged(DependencyPropertyChangedEventArgs args)
        {
            // Binds the new search control's IsEnabled to IsSearchPanelEditorEnabled on this view;
            // a null new value is skipped.
            var searchPanelEditor = (SearchControl)args.NewValue;
            
            var binding = new Binding("IsSearchPanelEditorEnabled") { Source = this, };
            
            searchPanelEditor?.SetBinding(IsEnabledProperty, binding);
        }
        
        private object? CoerceFocusedRowHandle(int value)
        {
            var row = this.DataControl?.GetRow(value);
            // A move to the row that is already selected, or to the handle already focused, is
            // accepted without raising the event.
            if (row == this.DataControl?.SelectedItem || this.FocusedRowHandle == value)
            {
                return value;
            }
            
            // With no subscribers, every requested handle is accepted unchanged.
            if (this.FocusedRowChanging != null)
            {
                var args = new FocusedRowCancelEventArgs(this.FocusedRowHandle, value);
                FocusedRowChanging(this, args);
                
                if (args.Cancel)
                {
                    // Returning the current handle keeps focus where it is.
                    return this.FocusedRowHandle;
                }
                
                if (args.FocusPreviousRow)
                {
                    // For example, a request for handle 5 with FocusPreviousRow set yields 4, and
                    // row 4 becomes the selected item.
                    value--;
                    if(this.DataControl != null)
                    {
                        this.DataControl.SelectedItem = this.DataControl.GetRow(value);
                    }
                }
            }
            return value;
        }

        #endregion Private Methods
        
        #region Internal Methods

        internal void RaiseFilterItemChangingEvent(CancelEventArgs e)
        {
            if (e is null)
            {
                return;
            }
            
            FilterItemChanging?.Invoke(this, e);
        }

        #endregion Internal Methods
    }
}
