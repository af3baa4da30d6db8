/*
 * Holds one grid row of DPOAE diagnostic results: a multi-line label in DbValue and one result
 * image per fixed test frequency. The write-only indexer looks up the property named
 * TestResultImage plus the frequency by reflection and sets it.
 */
using System.Drawing;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers
{
    class DpoaeDiagnosticDataSourceEntity
    {
        public string DbValue { get; set; }
        public Image TestResultImage1000 { get; set; }
        public Image TestResultImage1500 { get; set; }
        public Image TestResultImage2000 { get; set; }
        public Image TestResultImage3000 { get; set; }
        public Image TestResultImage4000 { get; set; }
        public Image TestResultImage5000 { get; set; }
        public Image TestResultImage6000 { get; set; }
        public Image TestResultImage8000 { get; set; }

        public Image this[int frequency]
        {
            set
            {
                var prop = GetType().GetProperty(string.Format("TestResultImage{0}", frequency));
                // A frequency with no matching property, such as 2500, is ignored without raising
                // an error.
                if (prop != null)
                {
                    prop.SetValue(this, value);
                }
            }
        }
    }
}
