/*
 * Builds a size-rolling file appender in the constructor from injected application information and
 * loaded settings. The file name comes from logName or, when that is null or empty, from the
 * application system and software release. It is placed in the program data folder and exposed as
 * AbsoluteLogFileName. Missing settings fall back to appending, three backups and a 1GB roll size.
 */
using System;
using System.IO;
using log4net.Appender;
using log4net.Layout;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Configuration.Contracts.Services;
using QuareVel.Kernel.Extensions.Log4Net.AppenderConfigurations.PatternLayoutConverters;
using QuareVel.Kernel.Extensions.Log4Net.ConfigurationSettings;
using QuareVel.Kernel.Extensions.Log4Net.Contracts;

namespace QuareVel.Kernel.Extensions.Log4Net.AppenderConfigurations
{
	/// <summary>
	///     Type representing the Log4Net rolling file appender configuration.
	/// </summary>
	public class Log4NetRollingFileAppenderConfiguration : ILog4NetAppenderConfiguration
	{
		/// <inheritdoc />
		public IAppender Appender { get; }

		/// <summary>
		///     The absolute log file name.
		/// </summary>
		public string AbsoluteLogFileName { get; }

		/// <summary>
		///     Constructor.
		/// </summary>
		public Log4NetRollingFileAppenderConfiguration([NotNull] IApplicationSystemInformationService applicationSystemInformationService, [NotNull] IApplicationEnvironmentInformationService applicationEnvironmentInformationService, [NotNull] ILoadConfigurationService<Log4NetConfigurationSettings> configurationSettingsService, string logName)
		{
			// Validate.
			if (applicationSystemInformationService == null)
				throw new ArgumentNullException(nameof(applicationSystemInformationService));
			if (applicationEnvironmentInformationService == null)
				throw new ArgumentNullException(nameof(applicationEnvironmentInformationService));
			if (configurationSettingsService == null)
				throw new ArgumentNullException(nameof(configurationSettingsService));

			// Setup layout.
			PatternLayout layout = new PatternLayout();
			layout.AddConverter("threadlang", typeof(CurrentCultureIetfLanguageTagPatternLayoutConverter));
			layout.AddConverter("threaduilang", typeof(CurrentUiCultureIetfLanguageTagPatternLayoutConverter));
			layout.AddConverter("procid", typeof(CurrentProcessIdPatternLayoutConverter));
            // This is the same pattern as the console appender, so both outputs share one line
            // format.
            layout.ConversionPattern = "[%threadlang/%threaduilang][%utcdate{ISO8601}][%procid/%thread][%logger %level] %message%newline";
			layout.ActivateOptions();

			// Figure out a standardized name.
			ApplicationInformation applicationInformation = applicationSystemInformationService.Get();
			// For example, logName "service" gives "service.txt", while null or "" gives
			// "{ApplicationSystem}_{SoftwareRelease}.txt", built from each value's
			// Convert.ToString form.
			string fileName = string.IsNullOrEmpty(logName) ? $"{Convert.ToString(applicationInformation.ApplicationSystem)}_{Convert.ToString(applicationInformation.SoftwareRelease)}.txt" : $"{logName}.txt";

			// Generate the full path.
			ApplicationEnvironmentInformation applicationEnvironmentInformation = applicationEnvironmentInformationService.Get();
			// Path.Combine returns fileName alone if it is rooted, so an absolute logName such as
			// a full path replaces the program data folder.
			this.AbsoluteLogFileName = Path.Combine(applicationEnvironmentInformation.ProgramDataFolder, fileName);

			// Load configuration settings.
			Log4NetConfigurationSettings configurationSettings = configurationSettingsService.Load();

			// Evaluate settings.
			bool appendToFile = configurationSettings?.RollingFileAppenderConfigurationSettings?.AppendToFile ?? true;
			// Each setting falls back on its own: a missing settings object, a missing section or
			// a null value picks that setting's default, so AppendToFile=false alone still keeps 3
			// backups.
			int maxSizeRollBackups = configurationSettings?.RollingFileAppenderConfigurationSettings?.MaxSizeRollBackups ?? 3;
			string maximumFileSize = configurationSettings?.RollingFileAppenderConfigurationSettings?.MaximumFileSize?.Trim();
			// An empty or whitespace-only size trims to "" and is turned into null, so it falls
			// back to "1GB" below instead of reaching log4net as an empty string.
			if (string.Equals("", maximumFileSize))
				maximumFileSize = null;

			// Create the appender.
			RollingFileAppender appender = new RollingFileAppender
			{
				AppendToFile = appendToFile,
				File = this.AbsoluteLogFileName,
				Layout = layout,
				MaxSizeRollBackups = maxSizeRollBackups,                           // Maximum number of backup files to retain (e.g. attrition configuration).
				MaximumFileSize = maximumFileSize ?? "1GB",                         // Roll at a maximum size of this size.
				RollingStyle = RollingFileAppender.RollingMode.Size,               // Roll when the maximum file size is reached.
				StaticLogFileName = true,                                          // Do not add date in the filename.
			};
			// The appender is activated only after every property is assigned, since log4net
			// applies these options on activation.
			appender.ActivateOptions();

			this.Appender = appender;
		}
	}
}
