using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using DevExpress.Utils.Extensions;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace QuareVel.TestViewer.Common.WindowsForms.Common.Helpers {
	public static class DevExpressGridViewExtensions {
		/// <summary>
		/// Get the selected Entities of the GridView or an empty list if not existing.
		/// </summary>
		/// <param name="gridView"></param>
		public static IEnumerable<TEntity> GetSelectedEntity<TEntity> ( this GridView gridView ) {
			// Returns a materialized list. Selected rows that are not TEntity, such as group rows,
			// are skipped by OfType.
			if ( gridView == null ) {
				return new List<TEntity>();
			}

			int[] selectedRows = gridView.GetSelectedRows();
			return selectedRows.Select( handle => gridView.GetRow( handle ) ).OfType<TEntity>().ToList();
		}

		/// <summary>
		/// Give back all selected Entities from <paramref name="gridView"/>
		/// </summary>
		/// <typeparam name="TEntity"></typeparam>
		/// <param name="gridView"></param>
		/// <returns></returns>
		public static ObservableCollection<TEntity> GetSelectedEntities<TEntity> ( this GridView gridView ) {
			if ( gridView == null ) {
				return new ObservableCollection<TEntity>();
			}

			int[] selectedRows = gridView.GetSelectedRows();
			// OfType drops rows that are not TEntity, so the collection may hold fewer items than
			// selected rows.
			var singleOrNull = (selectedRows?.Select( handle => gridView.GetRow( handle ) ).OfType<TEntity>())
				?? new List<TEntity>();
			return new ObservableCollection<TEntity>( singleOrNull );
		}

		/// <summary>
		/// Get the Entity of the GridView or <c>null</c> if not existing.
		/// </summary>
		/// <param name="gridView"></param>
		/// <typeparam name="TEntity">Entity-Type</typeparam>
		public static TEntity GetFocusedEntity<TEntity> ( this GridView gridView ) where TEntity : class {
			if ( gridView == null ) {
				return null;
			}
			return gridView.GetFocusedRow() as TEntity;
		}

		/// <summary>
		/// Never returns an empty array. If nothing is found, or the input is null or holds only
		/// nulls, the result is the single value int.MinValue. Matching uses the entity's Equals
		/// and GetHashCode, so duplicates in items count once. Handles come back in row order, not
		/// in the order of items.
		/// </summary>
		public static int[] FindRowHandles<TEntity> ( this GridView gridView, params TEntity[] items ) where TEntity : class {
			var noneHandle = new int[] { int.MinValue };
			if ( items == null || gridView == null ) {
				return noneHandle;
			}
			var set = new HashSet<TEntity>( items );
			set.Remove( null );
			if ( !set.Any() ) {
				return noneHandle;
			}

			var handles = new List<int>();
			// Refreshes first so RowCount and the handle-to-row mapping reflect the current data.
			gridView.RefreshData();
			for ( int rowHandle = 0; rowHandle < gridView.RowCount; rowHandle++ ) {
				var entity = gridView.GetRow( rowHandle ) as TEntity;
				if ( entity != null ) {
					if ( set.Contains( entity ) ) {
						handles.Add( rowHandle );
						set.Remove( entity );
						// Stops scanning as soon as every requested entity has been found.
						if ( !set.Any() ) {
							break;
						}
					}
				}
			}

			if ( !handles.Any() ) {
				return noneHandle;
			}

			return handles.ToArray();
		}

		/// <summary>
		/// Select an Entity of the GridView and focus it. If the entity is not found, the selection stays unchanged.
		/// </summary>
		public static void SelectAndFocusEntity<TEntity> ( this GridView gridView, TEntity entity ) where TEntity : class {
			if ( gridView == null ) {
				return;
			}
			try {
				// BeginUpdate is paired with EndUpdate in the finally block, so an exception
				// cannot leave the view locked.
				gridView.BeginUpdate();
				TEntity[] entities = new TEntity[] { entity };
				int rowHandle = FindRowHandles( gridView, entities ).FirstOrDefault();
				// int.MinValue is the not-found marker from FindRowHandles. In that case selection
				// and focus stay as they were.
				if ( rowHandle > int.MinValue ) {
					gridView.BeginSelection();
					gridView.ClearSelection();
					gridView.SelectRow( rowHandle );
					gridView.FocusedRowHandle = rowHandle;
					gridView.EndSelection();
				}
			} finally {
				gridView.EndUpdate();
			}

			//this must be called after GridView.EndUpdate
			gridView.TopRowIndex = gridView.FocusedRowHandle;
			gridView.MakeRowVisible( gridView.FocusedRowHandle );
		}
	}
}
