using GemBox.Spreadsheet;
using System;

// ReSharper disable once CheckNamespace
namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// Holds one-time setup for the spreadsheet library shared by all readers.
    /// </summary>
    internal static class GemBoxBase
    {
        /// <summary>
        /// Initializes the GemBoxBase Toolkit.
        /// </summary>
        internal static readonly Lazy<bool> GemBoxLicenseInit = new Lazy<bool>(() =>
        {
            // Runs once, the first time the lazy value is read, before any workbook is loaded.
            SpreadsheetInfo.SetLicense("GEMBOX-LICENSE-KEY-PLACEHOLDER");

            return true;
        });
    }
}
