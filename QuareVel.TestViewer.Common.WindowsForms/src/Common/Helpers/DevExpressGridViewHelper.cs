using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;

namespace QuareVel.TestViewer.Common.WindowsForms.Common.Helpers {
	/// <summary>
	/// Hilfsklasse um DevExpress Grids einheitlich zu initializieren.
	/// </summary>
	public class DevExpressGridViewHelper {
		/// <summary>
		/// Initialisiert ein gegebenes GridView einheitlich.
		/// </summary>
		/// <param name="gridView"></param>
		public static void InitializeGridView ( GridView gridView ) {
			// Disables filtering, grouping, column moving, hiding and editing, and switches
			// master-detail off. Call ApplyMasterDetailZooming after this, not before, or these
			// settings undo it. Only columns that exist at call time are changed. Each call
			// subscribes the menu handler again.
			if ( gridView == null ) {
				throw new System.ArgumentNullException( "gridView" );
			}

			// Option zur Filterung der Rows
			gridView.OptionsCustomization.AllowFilter = false;
			gridView.OptionsView.ShowDetailButtons = false;
			gridView.OptionsDetail.EnableMasterViewMode = false;
			gridView.OptionsDetail.AllowZoomDetail = false;
			gridView.OptionsDetail.AutoZoomDetail = false;
			gridView.OptionsDetail.ShowDetailTabs = false;
			// Option zur Filterung der Columns
			gridView.OptionsFilter.AllowFilterEditor = false;
			gridView.OptionsView.ShowGroupPanel = false;

			// The focused cell gets no separate highlight, so only the row selection shows.
			gridView.OptionsSelection.EnableAppearanceFocusedCell = false;

			// Eventhandler um ContextMenu zu ersetzen.
			gridView.PopupMenuShowing += PopupMenuShowing;


			// Columns keine Funktionen verfuegbar, wie move, filter etc.
			foreach ( var column in gridView.Columns ) {
				GridColumn c = column as GridColumn;
				if ( c != null ) {
					c.OptionsColumn.AllowMove = false;
					c.OptionsColumn.AllowShowHide = false;
					c.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
					c.OptionsColumn.AllowEdit = false;
				}
			}
		}

		/// <summary>
		/// Setzt die Option des Grids auf read-only.
		/// </summary>
		/// <param name="gridView"></param>
		public static void SetReadOnly ( GridView gridView ) {
			if ( gridView == null ) {
				throw new System.ArgumentNullException( "gridView" );
			}

			gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			// Editing is blocked at view level here, in addition to the per-column AllowEdit set
			// in InitializeGridView.
			gridView.OptionsBehavior.Editable = false;
		}

		/// <summary>
		/// Wendet das Master-Detail-Verhalten bei Selektion eines Standard-Grids an.
		/// <para>Dabei werden die Detailtabellen im gleichen Grid angzeigt.</para>
		/// </summary>
		/// <param name="gridView"></param>
		public static void ApplyMasterDetailZooming ( GridView gridView ) {
			if ( gridView == null ) {
				throw new System.ArgumentNullException( "gridView" );
			}

			// Switches back on the detail options that InitializeGridView turns off.
			gridView.OptionsDetail.EnableMasterViewMode = true;
			gridView.OptionsView.ShowDetailButtons = true;
			gridView.OptionsDetail.AllowZoomDetail = true;
			gridView.OptionsDetail.AutoZoomDetail = true;
			gridView.OptionsDetail.ShowDetailTabs = true;
			gridView.OptionsView.ShowViewCaption = true;
		}

		/// <summary>
		/// Event to disable a ContextMenu on a GridViewColumn
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void PopupMenuShowing ( object sender, PopupMenuShowingEventArgs e ) {
			// Only the column header menu is emptied. All other grid menus are left as they are.
			if ( e.MenuType != GridMenuType.Column ) {
				return;
			}

			GridViewColumnMenu menu = e.Menu as GridViewColumnMenu;
			menu?.Items.Clear();
		}
	}
}
