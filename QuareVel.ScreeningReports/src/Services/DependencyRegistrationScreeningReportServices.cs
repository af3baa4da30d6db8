/*
 * Registers the two report converter services with the IoC registration service, each under its
 * own concrete type through the lifetime-scope method, and rejects a null registration service
 * before using it.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ScreeningReports.Services.Converters;

namespace QuareVel.ScreeningReports.Services;

internal static class DependencyRegistrationScreeningReportServices
{
	public static void Register(ITypeRegistrationService typeRegistrationService)
	{
		if (typeRegistrationService == null)
		{
			throw new ArgumentNullException(nameof(typeRegistrationService));
		}
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<ReportContactInformationConverterService, ReportContactInformationConverterService>();
		typeRegistrationService.TryRegisterTypeAsLifetimeScope<ReportPatientDataConverterService, ReportPatientDataConverterService>();
	}
}
