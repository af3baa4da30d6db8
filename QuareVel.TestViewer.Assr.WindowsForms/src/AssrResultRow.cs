using System.Drawing;
using System.Linq;
using System.Resources;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.TestViewer.Assr.WindowsForms.Resources;
using QuareVel.TestViewer.Common.WindowsForms.Resources;

namespace QuareVel.TestViewer.Assr.WindowsForms
{
	/// <summary>
	/// The viewer data model for a ASSR test result row in the visualization matrix.
	///
	/// It is extended by the test detail information and represents a source for a data-binding
	/// </summary>
	public class AssrResultRow
	{
		#region Properties

		/// <summary>
		/// The ASSR test information
		/// </summary>
		public AssrTestInformation AssrTestInformation { get; set; }

		/// <summary>
		/// The ear on which the ASSR test was built
		/// </summary>
		public DeviceEarCode Ear { get; set; }

		/// <summary>
		/// The name of the ear on which the ASSR test was built
		/// </summary>
		public string EarName
		{
			// Computed from Ear on every read and has no setter, so a binding always shows the
			// name for the current Ear value.
			get => GetDeviceEarCodeText();
		}
		
		/// <summary>
		/// The level where the ASSR test was built
		/// </summary>
		public int Level { get; set; }
		/// <summary>
		/// The ASSR test for 250 Hertz
		/// </summary>
		public AssrPointResult AssrTestResult250Hz { get; set; }
		/// <summary>
		/// The image int he upper right corner of the cell to visualize a ASSR 250Hz result
		/// </summary>
		public Image AssrTestResult250HzImage { get; set; }
		/// <summary>
		/// The DB ASSR test point information extracted from the ASSR test information
		/// </summary>
		public AssrPoint AssrPoint250Hz { get; set; }
		/// <summary>
		/// The image int he upper right corner of the cell to visualize a ASSR 500Hz result
		/// </summary>
		public Image AssrTestResult500HzImage { get; set; }
		/// <summary>
		/// The ASSR test for 500 Hertz
		/// </summary>
		public AssrPointResult AssrTestResult500Hz { get; set; }
		/// <summary>
		/// The DB ASSR test point information extracted from the ASSR test information
		/// </summary>
		public AssrPoint AssrPoint500Hz { get; set; }
		/// <summary>
		/// The image int he upper right corner of the cell to visualize a ASSR 1000Hz result
		/// </summary>
		public Image AssrTestResult1000HzImage { get; set; }
		/// <summary>
		/// The ASSR test for 1000 Hertz
		/// </summary>
		public AssrPointResult AssrTestResult1000Hz { get; set; }
		/// <summary>
		/// The DB ASSR test point information extracted from the ASSR test information
		/// </summary>
		public AssrPoint AssrPoint1000Hz { get; set; }
		/// <summary>
		/// The image int he upper right corner of the cell to visualize a ASSR 1500Hz result
		/// </summary>
		public Image AssrTestResult1500HzImage { get; set; }
		/// <summary>
		/// The ASSR test for 1500 Hertz
		/// </summary>
		public AssrPointResult AssrTestResult1500Hz { get; set; }
		/// <summary>
		/// The DB ASSR test point information extracted from the ASSR test information
		/// </summary>
		public AssrPoint AssrPoint1500Hz { get; set; }
		/// <summary>
		/// The image int he upper right corner of the cell to visualize a ASSR 2000Hz result
		/// </summary>
		public Image AssrTestResult2000HzImage { get; set; }
		/// <summary>
		/// The ASSR test for 2000 Hertz
		/// </summary>
		public AssrPointResult AssrTestResult2000Hz { get; set; }
		/// <summary>
		/// The DB ASSR test point information extracted from the ASSR test information
		/// </summary>
		public AssrPoint AssrPoint2000Hz { get; set; }
		/// <summary>
		/// The image int he upper right corner of the cell to visualize a ASSR 3000Hz result
		/// </summary>
		public Image AssrTestResult3000HzImage { get; set; }
		/// <summary>
		/// The ASSR test for 3000 Hertz
		/// </summary>
		public AssrPointResult AssrTestResult3000Hz { get; set; }
		/// <summary>
		/// The DB ASSR test point information extracted from the ASSR test information
		/// </summary>
		public AssrPoint AssrPoint3000Hz { get; set; }
		/// <summary>
		/// The image int he upper right corner of the cell to visualize a ASSR 4000Hz result
		/// </summary>
		public Image AssrTestResult4000HzImage { get; set; }
		/// <summary>
		/// The ASSR test for 4000 Hertz
		/// </summary>
		public AssrPointResult AssrTestResult4000Hz { get; set; }
		/// <summary>
		/// The DB ASSR test point information extracted from the ASSR test information
		/// </summary>
		public AssrPoint AssrPoint4000Hz { get; set; }
		/// <summary>
		/// The image int he upper right corner of the cell to visualize a ASSR 6000Hz result
		/// </summary>
		public Image AssrTestResult6000HzImage { get; set; }
		/// <summary>
		/// The ASSR test for 6000 Hertz
		/// </summary>
		public AssrPointResult AssrTestResult6000Hz { get; set; }
		/// <summary>
		/// The DB ASSR test point information extracted from the ASSR test information
		/// </summary>
		public AssrPoint AssrPoint6000Hz { get; set; }
		/// <summary>
		/// The image int he upper right corner of the cell to visualize a ASSR 8000Hz result
		/// </summary>
		public Image AssrTestResult8000HzImage { get; set; }
		/// <summary>
		/// The ASSR test for 8000 Hertz
		/// </summary>
		public AssrPointResult AssrTestResult8000Hz { get; set; }
		/// <summary>
		/// The DB ASSR test point information extracted from the ASSR test information
		/// </summary>
		public AssrPoint AssrPoint8000Hz { get; set; }
		#endregion Properties

		#region Private helper methods

		/// <summary>
		/// Get the text abbreviation for the device ear code.
		/// </summary>
		private string GetDeviceEarCodeText()
		{
			// Maps each ear code to its localized name. Ear and loudspeaker codes are separate
			// cases, so a loudspeaker test is never labelled as an ear test or the other way
			// round.
			switch (Ear) {
				case DeviceEarCode.LeftLoudspeaker:
					return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftLoudspeaker;
				
				case DeviceEarCode.LeftEar:
					return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__LeftEar;
				
				case DeviceEarCode.RightLoudspeaker:
					return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightLoudspeaker;
				
				// The both-sides codes get their own text even though report layouts split them
				// into right and left tables; the row itself keeps the combined code.
				case DeviceEarCode.BothLoudspeakers:
					return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothLoudspeakers;
				
				case DeviceEarCode.RightEar:
					return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__RightEar;
				
				case DeviceEarCode.BothEars:
					return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothEars;
				
				// BothEarsObsolete is still mapped, so rows carrying this code show a name rather
				// than a blank cell.
				case DeviceEarCode.BothEarsObsolete:
					return CybeVoResources.QuareVel__AudiologyTestManagement__Model__DeviceEarCode__BothEarsObsolete;
				
				// Any other value, including an integer cast to DeviceEarCode outside the listed
				// members, yields an empty string instead of throwing. The bound column then stays
				// blank, and the row still binds.
				default:
					return string.Empty;
			}
		}
		#endregion Private helper methods
	}
}
