namespace QuareVel.ResourceFiles {
    using System.Globalization;
    using System.Resources;


    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ??= new ResourceManager("QuareVel.ResourceFiles.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string ImplementILoggerException => ResourceManager.GetString("ImplementILoggerException", Culture);

        internal static string LogFactory_LoggerCreationFailure => ResourceManager.GetString("LogFactory_LoggerCreationFailure", Culture);

        internal static string ReflectionHelper_InstanceCreationFailure => ResourceManager.GetString("ReflectionHelper_InstanceCreationFailure", Culture);
    }
}
