using System;

namespace QuareVel.Reports.Model
{
    /// <summary>
    ///     CP(2401171351) Type for alle project constant that may be used at different places.
    /// </summary>
    internal class Constants
    {
        /// <summary>
        ///     CP(2401171352) Semantic name of the Quarevel.Reports logger
        /// </summary>
        public static readonly string LoggerName = "PATH.Reports";
    }
}
