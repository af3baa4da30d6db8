/*
 * Holds the data for one ASSR chart: the ear and frequency it belongs to, its axis ranges, the
 * plotted curve points, the fail-zone corner points and the result shown as an icon.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;
using System.Collections.Generic;
using System.Drawing;

namespace QuareVel.TestViewer.Assr.Screening.Wpf.Model
{
    public class AssrPointItemModel
    {
        public DeviceEarCode? Ear { get; set; }
        public int? Frequency { get; set; }
        public string AxisXDescription { get; set; }
        public int AxisXStart { get; set; }
        public int AxisXEnd { get; set; }
        public int AxisYStart { get; set; }
        public int AxisYEnd { get; set; }
        public IEnumerable<PointF> Values { get; set; }
        /// <summary>
        /// Filled with two points, (AxisXEnd/2, 0) and (AxisXEnd, 80% of AxisYEnd).
        /// </summary>
        public IEnumerable<PointF> FailZone { get; set; }
        public AssrPointResult TestResult { get; set; }
    }
}
