/*
 * Holds the logger name that the settings seed component uses to create its logger.
 */
namespace QuareVel.TestViewer.Abr.Screening.Wpf
{
    internal class Constants
    {
        public static readonly string LoggerName = "TestViewer.Abr.Screening.Wpf";
    }
}
