/*
 * Fills a DevExpress grid with Magic screening results: one row per test level and one column per
 * tested frequency. PopulateResultGrid first captions column 0 and the frequency columns and binds
 * each to a property name of MagicScreenUiResultRow. It then walks the test points, opening a new
 * row when the level changes and placing each result in the slot matching its frequency's index.
 * The finished list of rows becomes the grid's data source.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.AudiologyTestManagement.Extensions.Magic.Screen;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.AudiologyTestManagement.Model.Magic.Screen;

namespace QuareVel.TestViewer.MagicScreen.WindowsForms
{
    /// <summary>
    /// One grid row: a level and up to eight result slots, bound to grid columns by property name.
    /// </summary>
    internal class MagicScreenUiResultRow
    {
        public int Level { get; set; }
        public MagicSingleTestResult Frequency1Result { get; set; }
        public MagicSingleTestResult Frequency2Result { get; set; }
        public MagicSingleTestResult Frequency3Result { get; set; }
        public MagicSingleTestResult Frequency4Result { get; set; }
        public MagicSingleTestResult Frequency5Result { get; set; }
        public MagicSingleTestResult Frequency6Result { get; set; }
        public MagicSingleTestResult Frequency7Result { get; set; }
        public MagicSingleTestResult Frequency8Result { get; set; }

        /// <summary>
        /// Position is 1-based; any value outside 1 to 8, such as 0 for a frequency not in the
        /// list, changes nothing.
        /// </summary>
        public void SetFrequencyResult(int position, MagicSingleTestResult result)
        {
            switch (position)
            {
                case 1:
                    Frequency1Result = result;
                    break;

                case 2:
                    Frequency2Result = result;
                    break;

                case 3:
                    Frequency3Result = result;
                    break;

                case 4:
                    Frequency4Result = result;
                    break;

                case 5:
                    Frequency5Result = result;
                    break;

                case 6:
                    Frequency6Result = result;
                    break;

                case 7:
                    Frequency7Result = result;
                    break;

                case 8:
                    Frequency8Result = result;
                    break;
            }
        }
    }

    internal static class MagicScreenResultRowHelper
    {
        /// <summary>
        /// Frequencies under 1000 stay in Hz, others are divided by 1000: 500 gives "500 Hz" and
        /// 1500 gives "1.5 kHz" (the decimal mark follows the current culture). When small is true
        /// the unit goes on a new line to keep the header narrow.
        /// </summary>
        private static string GetFrequencyColumnHeader(int frequency, bool small)
        {
            double frequencyWithUnit = frequency < 1000 ? frequency : (double)frequency / 1000;

            return string.Format("{0}{2}{1}", frequencyWithUnit, frequency < 1000 ? "Hz" : "kHz", small ? Environment.NewLine : " ");
        }

        /// <summary>
        /// The grid view needs at least one column more than FrequencyTestList has entries, since
        /// column 0 holds the level.
        /// </summary>
        public static void PopulateResultGrid(GridView gridView, GridControl gridControl, MagicScreenTestInformation testDetail, bool sidebyside)
        {
            List<MagicScreenUiResultRow> resultRows = new List<MagicScreenUiResultRow>();
            gridView.Columns[0].FieldName = "Level";

            for (int i = 0; i < testDetail.FrequencyTestList.Length; i++)
            {
                string caption = GetFrequencyColumnHeader(testDetail.FrequencyTestList[i], sidebyside);
                // These field names must match the FrequencyNResult property names, otherwise the
                // column shows no data.
                string field = string.Format("Frequency{0}Result", i + 1);
                gridView.Columns[i + 1].Caption = caption;
                gridView.Columns[i + 1].FieldName = field;
            }

            // Starting at -1 makes the first point always open a row. Only consecutive points of
            // equal level share a row; a level that returns after another starts a second row.
            int currentLevel = -1;
            MagicScreenUiResultRow currentRow = new MagicScreenUiResultRow();
            foreach (var testPoint in testDetail.GetPointList())
            {
                int level = testPoint.Level;
                if (level != currentLevel)
                {
                    currentLevel = level;
                    currentRow = new MagicScreenUiResultRow { Level = level };
                    resultRows.Add(currentRow);
                }
                // Slot order follows FrequencyTestList: if the list is 500, 1000, 2000, a 2000 Hz
                // point lands in Frequency3Result.
                int frequencyIndex = Array.IndexOf(testDetail.FrequencyTestList, testPoint.Frequency);
                currentRow.SetFrequencyResult(frequencyIndex + 1, testPoint.Result);
            }

            gridControl.BindingContext = new System.Windows.Forms.BindingContext();
            gridControl.DataSource = resultRows;
        }
    }
}
