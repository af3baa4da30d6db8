/*
 * Writes the current process id for %procid.
 */
using System;
using System.Diagnostics;
using System.IO;
using log4net.Core;
using log4net.Layout.Pattern;

namespace QuareVel.Logger.Log4Net.Model.AppenderConfigurations.PatternLayoutConverters;

internal class CurrentProcessIdPatternLayoutConverter : PatternLayoutConverter
{
    protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
    {
        // -1 is written when reading the process id throws InvalidOperationException or
        // PlatformNotSupportedException.
        var processId = -1;
        try
        {
            var proc = Process.GetCurrentProcess();
            processId = proc.Id;
        }catch (InvalidOperationException){}
        catch (PlatformNotSupportedException){}
        
        writer.Write(processId);
    }
}
