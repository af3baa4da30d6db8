// Plain stand-in for DevExpress (not served here): helpers on sequences and mouse buttons.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.Utils.Extensions
{
	public static class EnumerableExtensions
	{
		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			foreach (var item in items) action(item);
		}
	}
}

namespace DevExpress.Utils
{
	public static class MouseButtonsExtentions
	{
		public static bool IsLeft(this MouseButtons buttons) => (buttons & MouseButtons.Left) != 0;

		public static bool IsRight(this MouseButtons buttons) => (buttons & MouseButtons.Right) != 0;
	}
}
