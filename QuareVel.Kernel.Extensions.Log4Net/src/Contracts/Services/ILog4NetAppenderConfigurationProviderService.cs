using System.Collections.Generic;

namespace QuareVel.Kernel.Extensions.Log4Net.Contracts.Services
{
	/// <summary>
	///     Type representing the supported methodology for providing a list of <see cref="ILog4NetAppenderConfiguration"/>.
	/// </summary>
	public interface ILog4NetAppenderConfigurationProviderService
	{
		/// <summary>
		///     Method to get a list of appender names to enable for the Log4Net service.
		/// </summary>
		IEnumerable<ILog4NetAppenderConfiguration> GetAppenderConfigurations();
	}
}
