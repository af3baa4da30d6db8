/*
 * Supplies what an About view shows: the application title and version from the application
 * information service, plus two logo images from the icon resources. The constructor only stores
 * the service and reads nothing from it. Every property stays null until Initialize runs.
 */
using System;
using System.Drawing;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;


namespace QuareVel.ANNA.Application.ViewModels
{
	public class AboutViewModel : IAboutViewModel, IProvideViewModelInitialization
	{
		#region fields

		private readonly IApplicationSystemInformationService _applicationSystemInformationService;

		#endregion

		#region constructor

		public AboutViewModel(IApplicationSystemInformationService applicationSystemInformationService)
		{
			if(null == applicationSystemInformationService)
				throw new ArgumentNullException("applicationSystemInformationService");

			_applicationSystemInformationService = applicationSystemInformationService;
		}

		#endregion

		#region properties

		public string ApplicationTitle { get; private set; }
		
		public string ApplicationVersion { get; private set; }
		
		public Image ManufacturerLogo { get; private set; }
		
		public Image BrandingLogo { get; private set; }

		#endregion

		#region public members

		/// <summary>
		/// Reads the application information once per call. The parameter is ignored, and the
		/// version string gets the word Version placed in front of it.
		/// </summary>
		public void Initialize(object parameter)
		{
			var applicationInformation= _applicationSystemInformationService.Get();

			ApplicationTitle = applicationInformation.ApplicationTitle;
			ApplicationVersion = $"Version {applicationInformation.Version}";
			ManufacturerLogo = IconResources.Manufacturer;
			BrandingLogo = IconResources.CompanyLogoZalrorio;
		}

		#endregion


	}
}
