/*
 * CSV writing options layered on the stream writer options, whose constructor runs first and so
 * also sets Append and Encoding.
 */
using System;
using System.ComponentModel;

namespace QuareVel.DataExchange.Model.Options
{
    public class CsvOptions : StreamWriterOptions
    {
        [Localizable(false)]
        public string DecimalPoint { get; set; }

        [Localizable(false)]
        public bool UnquoteQuotationMark { get; set; }

        [Localizable(false)]
        public string QuotationMark { get; set; }

        [Localizable(false)]
        public string QuotationMarkReplacement { get; set; }

        public bool QuoteEmptyStrings { get; set; }

        [Localizable(false)]
        public string Separator { get; set; }

        public bool IsFixedLength { get; set; }

        [Localizable(false)]
        public string LineFeed { get; set; }

        public bool CreateFileHeader { get; set; }

        public string ColumnHeaderRowQuotationMark { get; set; }

        public bool RemoveSpecialChars { get; set; }

        public CsvOptions()
        {
            // Defaults: a header row, "." decimal point, comma separator, double-quote quotation
            // mark with an apostrophe replacement, and the platform line ending from
            // Environment.NewLine; UnquoteQuotationMark and RemoveSpecialChars start true.
            // IsFixedLength stays false and ColumnHeaderRowQuotationMark null.
            CreateFileHeader           = true;
            DecimalPoint               = ".";
            Separator                  = ",";
            QuotationMark              = "\"";
            QuotationMarkReplacement   = "'";
            UnquoteQuotationMark       = true;
            QuoteEmptyStrings          = false;
            LineFeed                   = Environment.NewLine;
            RemoveSpecialChars         = true;
        }
    }
}
