/*
 * Builds the initial screening-information record for a newly created patient, stamping it with
 * the current user and the current time from two injected services. The object is only constructed
 * here and nothing is stored; the add methods of SavePatientScreeningInformationService take the
 * same model type.
 */
using QuareVel.Calendar.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using System;

namespace QuareVel.PatientManagement.Services.PatientScreeningInformation
{
	internal class PatientScreeningInformationFactoryService : IProvidePatientScreeningInformationFactoryService
	{
		/// <summary>
		/// Read on every Create call, so the recorded change user is whoever is authenticated at
		/// that moment.
		/// </summary>
		private readonly IUserManagementSystemInformationService _userAuthenticationService;
		private readonly IProvideDateTimeInformation _dateTimeInformationService;

		public PatientScreeningInformationFactoryService(IUserManagementSystemInformationService userAuthenticationService,
														 IProvideDateTimeInformation dateTimeInformationService)
		{
			// A missing dependency fails at construction rather than at the first Create call.
			_userAuthenticationService = userAuthenticationService ?? throw new ArgumentException(nameof(userAuthenticationService));
			_dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentException(nameof(dateTimeInformationService));
		}

		public Model.PatientScreeningInformation Create(Guid patientId)
		{
			// Rejected before either service is read, since patientId becomes the record Id.
			if (patientId == Guid.Empty)
			{
				throw new ArgumentOutOfRangeException(nameof(patientId));
			}

			// The record starts on the work list with reason ChangedByNewPatient, no overall risk,
			// incomplete and without comments, and with every per-ear result and test id of all
			// five test types null. The change user id is null when no authentication user
			// information is present.
			return new Model.PatientScreeningInformation
			{
				Id = patientId,
				IsOnWorkingList = true,
				WorkListRemovalReason = (int)PatientWorkListState.ChangedByNewPatient,
				WorkListChangeUserId = _userAuthenticationService.AuthenticationUserInformation?.UserId,
				WorkListChangeTimestamp = _dateTimeInformationService.Now,
				OverallRiskIndicator = RiskIndicatorManagement.Model.RiskIndicatorValueType.No,
				IsPatientComplete = false,
				HasComments = false,
				LeftEarAbrScreeningResult = null,
				LeftEarAbrScreeningTestId = null,
				RightEarAbrScreeningResult = null,
				RightEarAbrScreeningTestId = null,
				LeftEarDpoaeScreeningResult = null,
				LeftEarDpoaeScreeningTestId = null,
				RightEarDpoaeScreeningResult = null,
				RightEarDpoaeScreeningTestId = null,
				LeftEarTeoaeScreeningResult = null,
				LeftEarTeoaeScreeningTestId = null,
				RightEarTeoaeScreeningResult = null,
				RightEarTeoaeScreeningTestId = null,
				LeftEarAssrScreeningResult = null,
				LeftEarAssrScreeningTestId = null,
				RightEarAssrScreeningResult = null,
				RightEarAssrScreeningTestId = null,
				LeftEarAepsScreeningResult = null,
				LeftEarAepsScreeningTestId = null,
				RightEarAepsScreeningResult = null,
				RightEarAepsScreeningTestId = null
			};
		}
	}
}
