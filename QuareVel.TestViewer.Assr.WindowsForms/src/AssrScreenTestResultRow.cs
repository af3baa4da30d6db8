/*
 * Turns the ASSR points of one test into display rows, one row per ear and level pair, each
 * holding the per-frequency result, the point itself and a status bitmap. GetList gets the points
 * through the extension on the test information, using the supplied converter. It sorts them by
 * ear, level and frequency and groups them by level and ear. It then fills one row per group by
 * switching on each point's frequency.
 */
using QuareVel.AudiologyTestManagement.Extensions.Assr;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace QuareVel.TestViewer.Assr.WindowsForms
{
    internal static class AssrScreenTestResultRow
    {
        /// <summary>
        /// Returns an empty list when the test has no points. Otherwise the rows come out ordered
        /// by ear, then level, because GroupBy keeps the order in which each key first appears in
        /// the sorted sequence.
        /// </summary>
        public static List<AssrResultRow> GetList(AssrTestInformation assrTestInformation,
            IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
        {
            var assrPoints = assrTestInformation.GetAssrPointList(convertFlashToPcDataValueService);
            var assrTestResultRows = new List<AssrResultRow>();
            
            // OrderBy is stable, so points sharing ear, level and frequency keep their original
            // order within a group. When the row is filled, the later one overwrites the earlier
            // in that frequency's fields.
            var groupedAssrPoints = assrPoints
                .OrderBy(ap => ap.EarCode)
                .ThenBy(ap => ap.Level)
                .ThenBy(ap => ap.Frequency)
                .GroupBy(ap => new
                {
                    ap.Level,
                    ap.EarCode
                })
                .ToList();

            if (!groupedAssrPoints.Any())
            {
                return assrTestResultRows;
            }

            // Maps each result value to the bitmap shown in its cell. A result missing from this
            // map gets no image, and that frequency's image field keeps its default.
            var assrPointResultImages = new Dictionary<AssrPointResult, Bitmap>()
            {
                { AssrPointResult.Pass, AppResources.TestResultPass },
                { AssrPointResult.Referred, AppResources.TestResultRefer },
                { AssrPointResult.Empty, AppResources.TestResultSkipped },
            };

            foreach (var list in groupedAssrPoints)
            {
                if (list == null)
                {
                    continue;
                }

                var assrResultRow = new AssrResultRow()
                {
                    AssrTestInformation = assrTestInformation
                };

                foreach (var assrPoint in list)
                {
                    // Ear and level are the group key, so every point in a group writes the same
                    // values here.
                    assrResultRow.Ear = assrPoint.EarCode;
                    assrResultRow.Level = assrPoint.Level;
                    
                    // The lookup is done once per point, and its result is shared by whichever
                    // frequency case runs below.
                    var containsKey = assrPointResultImages.TryGetValue(assrPoint.DeviceTestResult, out var image);
                    // Frequencies other than the nine listed match no case and are left out of the
                    // row, though they still set ear and level. For example, a group for ear 1 at
                    // level 40 with points at 500, 750 and 2000 fills only the 500 Hz and 2000 Hz
                    // columns.
                    switch (assrPoint.Frequency)
                    {
                        case 250:
                            assrResultRow.AssrTestResult250Hz = assrPoint.DeviceTestResult;
                            assrResultRow.AssrPoint250Hz = assrPoint;
                            if (containsKey)
                            {
                                assrResultRow.AssrTestResult250HzImage = image;
                            }
                            break;
                        case 500:
                            assrResultRow.AssrTestResult500Hz = assrPoint.DeviceTestResult;
                            assrResultRow.AssrPoint500Hz = assrPoint;
                            if (containsKey)
                            {
                                assrResultRow.AssrTestResult500HzImage = image;
                            }
                            break;
                        case 1000:
                            assrResultRow.AssrTestResult1000Hz = assrPoint.DeviceTestResult;
                            assrResultRow.AssrPoint1000Hz = assrPoint;
                            if (containsKey)
                            {
                                assrResultRow.AssrTestResult1000HzImage = image;
                            }
                            break;
                        case 1500:
                            assrResultRow.AssrTestResult1500Hz = assrPoint.DeviceTestResult;
                            assrResultRow.AssrPoint1500Hz = assrPoint;
                            if (containsKey)
                            {
                                assrResultRow.AssrTestResult1500HzImage = image;
                            }
                            break;
                        case 2000:
                            assrResultRow.AssrTestResult2000Hz = assrPoint.DeviceTestResult;
                            assrResultRow.AssrPoint2000Hz = assrPoint;
                            if (containsKey)
                            {
                                assrResultRow.AssrTestResult2000HzImage = image;
                            }
                            break;
                        case 3000:
                            assrResultRow.AssrTestResult3000Hz = assrPoint.DeviceTestResult;
                            assrResultRow.AssrPoint3000Hz = assrPoint;
                            if (containsKey)
                            {
                                assrResultRow.AssrTestResult3000HzImage = image;
                            }
                            break;
                        case 4000:
                            assrResultRow.AssrTestResult4000Hz = assrPoint.DeviceTestResult;
                            assrResultRow.AssrPoint4000Hz = assrPoint;
                            if (containsKey)
                            {
                                assrResultRow.AssrTestResult4000HzImage = image;
                            }
                            break;
                        case 6000:
                            assrResultRow.AssrTestResult6000Hz = assrPoint.DeviceTestResult;
                            assrResultRow.AssrPoint6000Hz = assrPoint;
                            if (containsKey)
                            {
                                assrResultRow.AssrTestResult6000HzImage = image;
                            }
                            break;
                        case 8000:
                            assrResultRow.AssrTestResult8000Hz = assrPoint.DeviceTestResult;
                            assrResultRow.AssrPoint8000Hz = assrPoint;
                            if (containsKey)
                            {
                                assrResultRow.AssrTestResult8000HzImage = image;
                            }
                            break;
                    }
                }
                
                // A row is added for every group, even one whose points all had unlisted
                // frequencies and so has no result columns set.
                assrTestResultRows.Add(assrResultRow);
            }
            
            return assrTestResultRows;
        }
    }
}
