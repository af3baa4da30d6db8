/*
 * Supplies the ASSR test viewer's data: Initialize stores an AssrTestInformation parameter as
 * TestEntity.
 */
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.TestViewer.Common.WindowsForms.Common;

namespace QuareVel.TestViewer.Assr.WindowsForms
{
	public class AssrTestViewerViewModel : SimpleTestViewerViewModel
	{
		#region Interface implementations

		/// <see cref="Kernel.Mvvm.WindowsForms.CommonViewModel.Initialize" />
		public override void Initialize(object parameter)
		{
			var testDetailInformation = parameter as AssrTestInformation;
			// A null parameter, or one of any other type, leaves TestEntity unchanged.
			if (testDetailInformation == null) {
				return;
			}
			TestEntity = testDetailInformation;
		}
		#endregion
	}
}
