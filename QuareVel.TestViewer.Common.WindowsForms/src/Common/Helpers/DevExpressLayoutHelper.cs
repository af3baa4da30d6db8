using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace QuareVel.TestViewer.Common.WindowsForms.Common.Helpers {
	/// <summary>
	/// Konkrete Implementierung des <see cref="IDevExpressLayoutHelper"/> Interface für die Verwendung mit der DevExpress XtraLayout Bibliothek.
	/// </summary>
	public class DevExpressLayoutHelper : IDevExpressLayoutHelper {
		/// <summary>
		/// Prüft ob sich das Control im grafischen Layout befindet.
		/// </summary>
		/// <param name="control">Control, welches auf die Darstellung im Layout geprüft werden soll.</param>
		public bool IsControlActive ( Control control ) {
			// Only controls whose StyleController is a layout control can be found. Any other
			// control reports false. An item with hidden content but Always visibility still
			// counts as active.
			LayoutControlItem item = GetAndRegisterLayoutControlItem( control );

			if ( ( item != null ) && item.Visibility == LayoutVisibility.Always ) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Aktiviert ein Control im Layout, falls es vorhanden ist.
		/// </summary>
		/// <param name="control">Control, welches im Layout eingebettet ist/eingebettet werden soll.</param>
		/// <param name="isActive">Ist der Parameter <c>true</c> wird das Control bzw. dessen Layoutitem im Layout eingebettet an.</param>
		public void SetControlActive ( Control control, bool isActive ) {
			// Never takes the item out of the layout flow. SetVisible, by contrast, hides only the
			// content.
			LayoutControlItem item = GetAndRegisterLayoutControlItem( control );
			if ( item != null ) {
				item.Visibility = isActive
					? LayoutVisibility.Always
					: LayoutVisibility.Never;
			}
		}

		/// <summary>
		/// Aktiviert ein LayoutControlItem.
		/// </summary>
		/// <param name="layoutControlItem"><see cref="LayoutControlItem"/>, welches im Layout eingebettet ist/eingebettet werden soll.</param>
		/// <param name="isActive">Ist der Parameter <c>true</c> wird das Control bzw. sein LayoutControlItem in dieses Layout eingebettet.</param>
		public void SetControlActive ( LayoutControlItem layoutControlItem, bool isActive ) {
			if ( layoutControlItem != null ) {
				layoutControlItem.Visibility = isActive
					? LayoutVisibility.Always
					: LayoutVisibility.Never;
			}
		}

		/// <summary>
		/// Hebt die Platzierung des Control in der Layout Group auf
		/// </summary>
		/// <param name="lc"></param>
		/// <param name="item"></param>
		/// <returns>Gibt das zum LayoutItem gehörige Control zurück, falls eines vorhanden ist. Falls nicht wird null retourniert.</returns>
		public Control RemoveLayoutItem ( LayoutControl lc, LayoutControlItem item ) {
			if ( ( lc == null ) || ( item == null ) ) {
				return null;
			}

			if ( item.IsHidden ) {
				//also remove from HiddenItems, so the hidden text is gone
				lc.HiddenItems.RemoveAt( lc.HiddenItems.IndexOf( item ) );
			} else {
				item.Parent?.Remove( item );
			}

			// The control is hidden, but it is not disposed or removed from its parent's Controls.
			// It is returned to the caller.
			if ( item.Control != null ) {
				item.Control.Visible = false;
				return item.Control;
			}

			return null;
		}

		/// <summary>
		/// Entfernt ein Layout Item aus dem Layout Control
		/// </summary>
		/// <param name="lg"></param>
		/// <param name="item"></param>
		public void RemoveLayoutItem ( LayoutGroup lg, LayoutControlItem item ) {
			if ( ( lg == null ) || ( item == null ) ) {
				return;
			}

			// lg is only checked for null. The item is removed from its actual parent, which need
			// not be lg.
			item.Parent?.Remove( item );
		}

		/// <summary>
		/// Get LayoutControlItem for Control
		/// </summary>
		public LayoutControlItem GetLayoutControlItem ( Control control ) {
			return GetAndRegisterLayoutControlItem( control );
		}

		/// <summary>
		/// Looks up the item only through the control's StyleController. Returns null if the
		/// control does not implement ISupportStyleController or has no layout control as style
		/// controller.
		/// </summary>
		private LayoutControlItem GetAndRegisterLayoutControlItem ( Control control ) {
			LayoutControlItem item = null;
			if ( control is ISupportStyleController ) {
				ISupportStyleController supportStyleController = control as ISupportStyleController;
				ILayoutControl lc = supportStyleController.StyleController as ILayoutControl;
				if ( lc != null ) {
					item = lc.GetItemByControl( control );
				}
			}

			return item;
		}

		/// <summary>
		/// Setzt die Sichtbarkeit des Inhalts eines Layout-Items
		/// </summary>
		/// <param name="control"></param>
		/// <param name="isVisible"></param>
		public void SetVisible ( Control control, bool isVisible ) {
			LayoutControlItem layoutControlItem = GetAndRegisterLayoutControlItem( control );
			if ( layoutControlItem != null ) {
				layoutControlItem.ContentVisible = isVisible;
			}
		}

		/// <summary>
		/// Setzt das LayoutControlItem eines BaseEdit auf ReadOnly, wird das Layout nicht mehr bearbeitbar bzw der Zugriff auf den Button entfernt.
		/// </summary>
		/// <param name="controls"></param>
		/// <param name="isReadOnly"></param>
		public void SetReadOnly ( IEnumerable<Control> controls, bool isReadOnly ) {
			// A null list throws and an empty list does nothing. A BaseEdit becomes ReadOnly,
			// while any other control is disabled. The colors are read once for the whole list.
			if ( controls == null ) {
				throw new System.ArgumentNullException( "controls" );
			}
			if ( ( controls == null ) || !controls.Any() ) {
				return;
			}

			var foreColor = GetSkinForeColor();
			var backColor = GetSkinBackColor();

			foreach ( var control in controls ) {
				if ( control != null ) {
					if ( control is BaseEdit ) {
						BaseEdit txt = control as BaseEdit;
						txt.Properties.ReadOnly = isReadOnly;
					} else {
						control.Enabled = !isReadOnly;
					}

					SetReadOnly( control, isReadOnly, foreColor, backColor );
				}
			}
		}

		public void SetReadOnly ( Control control, bool isReadOnly ) {
			if ( control == null ) {
				throw new System.ArgumentNullException( "control" );
			}

			if ( control is BaseEdit ) {
				( control as BaseEdit ).Properties.ReadOnly = isReadOnly;
			} else {
				control.Enabled = !isReadOnly;
			}

			var foreColor = GetSkinForeColor();
			var backColor = GetSkinBackColor();
			SetReadOnly( control, isReadOnly, foreColor, backColor );
		}

		/// <summary>
		/// Colors go to the item caption when an item exists, and always to the control itself, so
		/// control must not be null.
		/// </summary>
		public void SetReadOnly ( Control control, bool isReadOnly, Color foreColor, Color backColor ) {
			LayoutControlItem item = GetAndRegisterLayoutControlItem( control );
			if ( item != null ) {
				item.AppearanceItemCaption.ForeColor = foreColor;
				item.AppearanceItemCaption.BackColor = backColor;
			}

			control.ForeColor = foreColor;
			control.BackColor = backColor;
		}

		/// <summary>
		/// Returns system default colors, independent of the skin set by ApplySkin.
		/// </summary>
		private Color GetSkinForeColor () {
			return Control.DefaultForeColor;
		}

		private Color GetSkinBackColor () {
			return Control.DefaultBackColor;
		}

		/// <summary>
		/// Setzt die übergebenen BaseEdits ohne DataBinding
		/// </summary>
		/// <param name="fields"></param>
		public void ClearDataBinding ( List<BaseEdit> fields ) {
			// A null list throws. Null entries in the list are skipped.
			if ( fields == null ) {
				throw new System.ArgumentNullException( "fields" );
			}
			if ( ( fields != null ) && fields.Any() ) {
				foreach ( var edit in fields ) {
					if ( ( edit != null ) && ( edit.DataBindings != null ) ) {
						edit.DataBindings.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Erlaubt oder sperrt das Anpassungsmenü der LayoutControls
		/// </summary>
		/// <param name="control">Control, dessen LayoutControls (inklusive SubControls) angepasst werden.</param>
		/// <param name="allowed"></param>
		public static void AllowCustomizationMenu ( Control control, bool allowed ) {
			// Searches the whole control tree, so nested layout controls get the same setting.
			if ( control == null ) {
				return;
			}

			var layoutControls = GetControls( control );

			if ( System.Linq.Enumerable.Any( layoutControls ) ) {
				layoutControls.ForEach( lc => lc.AllowCustomization = allowed );
			}
		}

		/// <summary>
		/// Depth-first: a layout control is listed before those nested inside it.
		/// </summary>
		private static IEnumerable<LayoutControl> GetControls ( Control control ) {
			List<LayoutControl> layoutControls = new List<LayoutControl>();
			if ( control != null ) {
				if ( control is LayoutControl ) {
					layoutControls.Add( control as LayoutControl );
				}
				foreach ( var subControl in control.Controls ) {
					var c = subControl as Control;
					if ( c != null ) {
						layoutControls.AddRange( GetControls( c ) );
					}
				}
			}

			return layoutControls;
		}

		/// <summary>
		/// Setzt den aktuellen Skin
		/// </summary>
		/// <param name="skinName">Skin-Name</param>
		public void ApplySkin ( string skinName ) {
			// WinForms requires SetCompatibleTextRenderingDefault to run before the first window
			// is created, or it throws. Call this before any form is shown.
			UserLookAndFeel.Default.SkinName = skinName;
			SkinManager.EnableFormSkins();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );
		}

	}
}
