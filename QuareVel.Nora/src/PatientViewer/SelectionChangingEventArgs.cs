/*
 * Event data holding the previous and proposed selection values; through CancelEventArgs, a
 * handler can set Cancel to reject the change.
 */
using System.ComponentModel;
using DevExpress.Xpf.Core;
using System.Windows;
using DevExpress.Xpf.Grid;
using QuareVel.Nora.Connectivity;
using QuareVel.Nora.Model;

namespace QuareVel.Nora.PatientViewer
{
	public class SelectionChangingEventArgs : CancelEventArgs
	{
		public object NewValue
		{
			get;
			private set;
		}

		public object OldValue
		{
			get;
			private set;
		}

		/// <summary>
		/// Arguments come old value first, then new value.
		/// </summary>
		public SelectionChangingEventArgs(object oldValue, object newValue)
		{
			NewValue = newValue;
			OldValue = oldValue;
		}
	}
}
