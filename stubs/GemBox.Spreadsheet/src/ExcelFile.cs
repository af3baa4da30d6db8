// Stand-in for GemBox.Spreadsheet: the members that the data exchange CSV reader calls. A CSV file
// loads as one worksheet of text cells; the parsing is handed on to CsvHelper.
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace GemBox.Spreadsheet;

/// <summary>
/// Library licence setting; the key is kept as given.
/// </summary>
public static class SpreadsheetInfo
{
    public static string? LicenseKey { get; private set; }

    public static void SetLicense(string licenseKey) => LicenseKey = licenseKey;
}

public class CsvLoadOptions
{
    public CsvLoadOptions(char separator) => Separator = separator;

    public char Separator { get; }

    /// <summary>
    /// Ignored: every cell is loaded as text.
    /// </summary>
    public bool ParseNumbers { get; set; }

    public bool AllowNewLineInQuotes { get; set; } = true;
}

public class ExcelFile
{
    public ExcelWorksheetCollection Worksheets { get; } = new();

    public static ExcelFile Load(TextReader reader, CsvLoadOptions options)
    {
        var file = new ExcelFile();
        var worksheet = new ExcelWorksheet();
        file.Worksheets.Add(worksheet);

        var configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
        {
            Delimiter = options.Separator.ToString(),
            HasHeaderRecord = false,
            DetectColumnCountChanges = false,
            IgnoreBlankLines = true,
            BadDataFound = null,
            MissingFieldFound = null,
        };
        using var parser = new CsvParser(reader, configuration, leaveOpen: true);
        while (parser.Read())
        {
            var fields = parser.Record ?? System.Array.Empty<string>();
            if (!options.AllowNewLineInQuotes && System.Array.Exists(fields, f => f.IndexOf('\n') >= 0))
            {
                throw new InvalidDataException($"Line break inside a quoted value in row {worksheet.Rows.Count + 1}.");
            }

            worksheet.Rows.Add(new ExcelRow(fields));
        }

        return file;
    }
}

public class ExcelWorksheetCollection : System.Collections.ObjectModel.Collection<ExcelWorksheet>
{
}

public class ExcelWorksheet
{
    public ExcelRowCollection Rows { get; } = new();
}
