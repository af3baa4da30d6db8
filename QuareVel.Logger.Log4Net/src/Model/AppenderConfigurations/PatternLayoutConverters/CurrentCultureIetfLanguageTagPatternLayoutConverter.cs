/*
 * Writes the current thread's culture as an IETF language tag, such as en-US, for %threadlang; a
 * null writer gets nothing.
 */
using System.IO;
using System.Threading;
using log4net.Core;
using log4net.Layout.Pattern;

namespace QuareVel.Logger.Log4Net.Model.AppenderConfigurations.PatternLayoutConverters;

internal class CurrentCultureIetfLanguageTagPatternLayoutConverter : PatternLayoutConverter
{
    protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
    {
        writer?.Write(Thread.CurrentThread.CurrentCulture.IetfLanguageTag);
    }
}
