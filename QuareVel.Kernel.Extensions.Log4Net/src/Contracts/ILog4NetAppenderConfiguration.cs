using log4net.Appender;

namespace QuareVel.Kernel.Extensions.Log4Net.Contracts
{
	/// <summary>
	///     Type representing the supported methodology for holding Log4Net appender configuration.
	/// </summary>
	public interface ILog4NetAppenderConfiguration
	{
		/// <summary>
		///     Gets the appender configured.
		/// </summary>
		IAppender Appender { get; }
	}
}
