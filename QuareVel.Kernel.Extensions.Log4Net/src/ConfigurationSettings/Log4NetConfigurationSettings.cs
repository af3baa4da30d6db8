namespace QuareVel.Kernel.Extensions.Log4Net.ConfigurationSettings
{
	/// <summary>
	///     Type representing the configuration settings for Log4Net.
	/// </summary>
	public class Log4NetConfigurationSettings
	{
		/// <summary>
		///     The list of names of log4net appenders to enable.
		/// </summary>
		public string[] AppenderNames { get; set; }

		/// <summary>
		///     Configuration settings for the RollingFileAppender log4net appender.
		/// </summary>
		public Log4NetRollingFileAppenderConfigurationSettings RollingFileAppenderConfigurationSettings { get; set; }
	}

	/// <summary>
	///     Type representing the configuration settings for RollingFileAppender appender.
	/// </summary>
	/// <remarks>
	///		All documentation is from https://logging.apache.org/log4net/release/sdk/html/T_log4net_Appender_RollingFileAppender.htm
	/// </remarks>
	public class Log4NetRollingFileAppenderConfigurationSettings
	{
		/// <summary>
		///     Gets or sets a value that indicates whether the file should be appended or overwritten.
		/// </summary>
		public bool? AppendToFile { get; set; }

		/// <summary>
		///     Gets or sets the maximum number of backup files that are kept before the oldest is erased.
		/// </summary>
		/// <remarks>
		///		- If set to zero, then there will be no backup files and the log file will be truncated when it reaches MaxFileSize.
		///		- If a negative number is supplied then no deletions will be made. Note that this could result in very many backup files.
		/// </remarks>
		public int? MaxSizeRollBackups { get; set; }

		/// <summary>
		///     Gets or sets the maximum size that the output file is allowed to reach before being rolled over to backup files.
		/// </summary>
		/// <remarks>
		///		- The suffix should either be "KB", "MB" or "GB", so that the value is the number of bytes, kilobytes, megabytes or gigabytes respectively.
		///		- Case is not significant in the suffix. To specify the exact number of bytes, just leave off the suffix. The default maximum file size is 10MB (10485760).
		/// </remarks>
		public string MaximumFileSize { get; set; }
	}
}
