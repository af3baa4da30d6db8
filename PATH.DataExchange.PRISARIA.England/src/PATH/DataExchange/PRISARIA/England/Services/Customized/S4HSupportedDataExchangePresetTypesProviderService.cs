/*
 * Advertises ESP as the only supported data exchange preset type.
 */
using System;
using System.Collections.Generic;
using QuareVel.DataExchangeManagement.Services;
using static QuareVel.Signatures;

namespace PATH.DataExchange.PRISARIA.England.Services.Customized
{
	internal class S4HSupportedDataExchangePresetTypesProviderService : IProvideSupportedDataExchangePresetTypesService
	{
		
		/// <summary>
		/// The same array instance is returned by every call to Get.
		/// </summary>
		private readonly IEnumerable<Guid> _supportedTypes = new[]
		{
			DataExchangeEsp
		};

		public IEnumerable<Guid> Get()
		{
			return _supportedTypes;
		}
	}
}
