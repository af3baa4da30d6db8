/*
 * Writes the current thread's UI culture as an IETF language tag for %threaduilang, the second
 * part of the leading bracket.
 */
using System.IO;
using System.Threading;
using log4net.Core;
using log4net.Layout.Pattern;

namespace QuareVel.Logger.Log4Net.Model.AppenderConfigurations.PatternLayoutConverters;

internal class CurrentUiCultureIetfLanguageTagPatternLayoutConverter : PatternLayoutConverter
{
    protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
    {
        writer.Write(Thread.CurrentThread.CurrentUICulture.IetfLanguageTag);
    }
}
