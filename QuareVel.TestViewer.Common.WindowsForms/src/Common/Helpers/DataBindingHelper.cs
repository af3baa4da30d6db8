using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace QuareVel.TestViewer.Common.WindowsForms.Common.Helpers {
	/// <summary>
	/// Helferklasse zum Erstellen von Bindungen in der Form "Klassenfeldname, Kontrollname".
	/// </summary>
	public class DataBindingHelper<TEntity> where TEntity : class {
		/// <summary>
		/// With a null list AddValue accepts every control. Otherwise AddValue registers only
		/// controls in this list. The list is stored by reference, so later changes to it by the
		/// caller still affect filtering.
		/// </summary>
		public DataBindingHelper ( List<Control> detailFrameDataBindingControls = null ) {
			this._boundControls = new List<BindingInformation>();
			this._allowedControls = detailFrameDataBindingControls;
		}

		/// <summary>
		/// Fügt eine Textbindung hinzu.
		/// </summary>
		/// <param name="bindableControl">Das Control, an das diese Eigenschaft gebunden wird.</param>
		/// <param name="entityPropertyAccess">Der Zugriff auf die Eigenschaft, an welche gebunden werden soll.</param>
		public void AddText ( System.Windows.Forms.IBindableComponent bindableControl, Expression<Func<TEntity, object>> entityPropertyAccess, object displayIfNull = null ) {
			if ( bindableControl == null ) {
				throw new System.ArgumentNullException( "bindableControl" );
			}
			if ( entityPropertyAccess == null ) {
				throw new System.ArgumentNullException( "entityPropertyAccess" );
			}

			// This only records the binding. Nothing is bound until ApplyDataSource runs.
			_boundControls.Add( new BindingInformation {
				BindableControl = bindableControl,
				UiControlProperty = "Text",
				EntityPropertyAccess = entityPropertyAccess,
				DisplayIfNull = displayIfNull
			} );
		}

		/// <summary>
		/// Adds a value to track an entity value on a Control.
		/// </summary>
		/// <param name="bindableControl">The Control on which the entity value is to track.</param>
		/// <param name="entityPropertyAccess">Access to the entity property to bind.</param>
		public void AddValue ( System.Windows.Forms.IBindableComponent bindableControl, Expression<Func<TEntity, object>> entityPropertyAccess, object displayIfNull = null ) {
			if ( bindableControl == null ) {
				throw new System.ArgumentNullException( "bindableControl" );
			}
			if ( entityPropertyAccess == null ) {
				throw new System.ArgumentNullException( "entityPropertyAccess" );
			}

			// Only AddValue applies the allowed-control filter. A control missing from the list is
			// dropped without an error.
			if ( _allowedControls == null || _allowedControls.Contains<IBindableComponent>( bindableControl ) ) {
				_boundControls.Add( new BindingInformation {
					BindableControl = bindableControl,
					UiControlProperty = "Value",
					EntityPropertyAccess = entityPropertyAccess,
					DisplayIfNull = displayIfNull
				} );
			}
		}

		/// <summary>
		/// Fügt die binding der "Checked" Property hinzu.
		/// </summary>
		/// <param name="bindableControl">Das Control auf dem die "Checked" Property verwendet werden soll.</param>
		/// <param name="entityPropertyAccess">Die Variable welche im Property "Checked" angezeigt werden soll</param>
		public void AddChecked ( System.Windows.Forms.IBindableComponent bindableControl, Expression<Func<TEntity, object>> entityPropertyAccess ) {
			if ( bindableControl == null ) {
				throw new System.ArgumentNullException( "bindableControl" );
			}
			if ( entityPropertyAccess == null ) {
				throw new System.ArgumentNullException( "entityPropertyAccess" );
			}

			// No DisplayIfNull is set here, so a null entity value uses the binding's default null
			// value.
			_boundControls.Add( new BindingInformation {
				BindableControl = bindableControl,
				UiControlProperty = "Checked",
				EntityPropertyAccess = entityPropertyAccess,
			} );
		}

		/// <summary>
		/// Fügt die binding der "EditValue" Property hinzu.
		/// </summary>
		/// <param name="bindableControl">Das Control auf dem die "EditValue" Property verwendet werden soll.</param>
		/// <param name="entityPropertyAccess">Die Variable welche im Property "EditValue" angezeigt werden soll</param>
		public void AddEditValue ( System.Windows.Forms.IBindableComponent bindableControl, Expression<Func<TEntity, object>> entityPropertyAccess, object displayIfNull = null ) {
			if ( bindableControl == null ) {
				throw new System.ArgumentNullException( "bindableControl" );
			}
			if ( entityPropertyAccess == null ) {
				throw new System.ArgumentNullException( "entityPropertyAccess" );
			}

			_boundControls.Add( new BindingInformation {
				BindableControl = bindableControl,
				UiControlProperty = "EditValue",
				EntityPropertyAccess = entityPropertyAccess,
				DisplayIfNull = displayIfNull
			} );
		}

		/// <summary>
		/// Bindet die Controls an die jeweiligen Datenquellen
		/// </summary>
		/// <param name="dataSource">Datenquelle</param>
		public void ApplyDataSource ( BindingSource dataSource ) {
			// Each call replaces the existing bindings of every registered control, so it can be
			// called again whenever the source changes. Each entry clears its control's bindings
			// first, so two entries for the same control leave only the last one bound. dataSource
			// must be non-null whenever any control is registered.
			try {
				if ( _boundControls != null && _boundControls.Any() ) {
					foreach ( var binding in _boundControls ) {
						Control control = null;
						string propertyName = GetPropertyName( binding.EntityPropertyAccess );

						// The owning control is captured before clearing so its text can still be
						// blanked below when the new source holds no data.
						if ( binding.BindableControl.DataBindings != null && binding.BindableControl.DataBindings.Count > 0 ) {
							control = binding.BindableControl.DataBindings.Control;
							binding.BindableControl.DataBindings.Clear();
						}

						if ( binding.BindableControl.DataBindings != null ) {
							// Without underlying data no binding is added. Only a control that had
							// bindings before is blanked, and always through Text, even for Value,
							// Checked or EditValue entries.
							if ( dataSource.DataSource != null ) {
								// formattingEnabled is true so DisplayIfNull acts as the binding's
								// null value. OnPropertyChanged writes each change back
								// immediately instead of on validation.
								binding.BindableControl.DataBindings.Add( binding.UiControlProperty, dataSource, propertyName, true, DataSourceUpdateMode.OnPropertyChanged, binding.DisplayIfNull );
							} else {
								if ( control != null ) {
									control.Text = string.Empty;
								}
							}
						}
					}
				}
			} catch ( Exception ) {
				throw;
			}
		}

		/// <summary>
		/// Ermittelt den Namen der angegebenen Eigenschaft (Property) in der Klasse <typeparamref name="TEntity"/>.
		/// </summary>
		/// <typeparam name="TProperty">Typ der angegebenen Eigenschaft (property).</typeparam>
		/// <param name="memberExpression">Eigenschaft, deren Name ermittelt werden soll. Diese muss in der Klasse <typeparamref name="TEntity"/> deklariert sein. Sie können die Eigenschaft übergeben, indem Sie eine Lambdafunktion in Form von x => x.EinCallback angeben (wobei x just ein Platzhalter ist).</param>
		/// <returns>Der Name der angegebene Eigenschaft (property).</returns>
		private string GetPropertyName<TProperty> ( Expression<Func<TEntity, TProperty>> memberExpression ) {
			// Builds a dotted member path from a lambda, for example x => x.Patient.Address.City
			// gives "Patient.Address.City". Any other body, such as a method call, gives an empty
			// string.
			if ( memberExpression == null ) {
				throw new System.ArgumentNullException( "memberExpression" );
			}

			try {
				MemberExpression expression;
				switch ( memberExpression.Body.NodeType ) {
					// A Func<TEntity, object> wraps value-type members in a Convert node, for
					// example x => x.Age. The member is read from inside that node.
					case ExpressionType.Convert:
					case ExpressionType.ConvertChecked:
						var unaryExpression = memberExpression.Body as UnaryExpression;
						expression = unaryExpression?.Operand as MemberExpression;
						break;

					default:
						expression = memberExpression.Body as MemberExpression;
						break;
				}

				string propertyName = string.Empty;
				// Walks from the outermost member inward and prepends each name. The walk stops at
				// the lambda parameter, which is not a MemberExpression.
				for ( ; expression != null; expression = expression.Expression as MemberExpression ) {
					string currentPropertyName = expression.Member.Name;
					propertyName = string.Format( "{0}{1}{2}", currentPropertyName, string.IsNullOrEmpty( propertyName ) ? string.Empty : ".", propertyName );
				}
				return propertyName;
			} catch ( Exception ) {
				throw;
			}
		}

		private readonly List<BindingInformation> _boundControls;
		private readonly List<Control> _allowedControls;

		internal class BindingInformation {
			/// <summary>
			/// Control, an das diese Eigenschaft gebunden wird.
			/// </summary>
			public IBindableComponent BindableControl { get; set; }

			/// <summary>
			/// Die Beschaffenheit der Eigenschaft des Controls (BindableControl.Text als Beispiel)
			/// </summary>
			public string UiControlProperty { get; set; }

			/// <summary>
			/// Der Zugriff auf die Eigenschaft, an welche gebunden werden soll.
			/// </summary>
			public Expression<Func<TEntity, object>> EntityPropertyAccess { get; set; }

			/// <summary>
			/// Chars to be displayed when there is no value.
			/// </summary>
			public object DisplayIfNull { get; set; }
		}
	}
}
