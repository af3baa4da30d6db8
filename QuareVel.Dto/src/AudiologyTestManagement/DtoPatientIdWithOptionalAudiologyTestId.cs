/*
 * Pairs a patient id with an audiology test id that may be null.
 */
using System;

namespace QuareVel.Dto.AudiologyTestManagement
{
	public class DtoPatientIdWithOptionalAudiologyTestId
	{
		public Guid PatientId { get; set; }
		public Guid? AudiologyTestId { get; set; }
	}
}
