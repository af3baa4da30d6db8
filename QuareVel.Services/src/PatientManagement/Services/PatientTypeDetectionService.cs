/*
 * Classifies a patient as anonymous, session, tracking or locally managed by comparing its id, its
 * contact forename or its patient type against fixed values.
 */
using System;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services;

public class PatientTypeDetectionService : IDetectPatientTypeService
{
	public bool IsAnonymousPatient(Patient patient)
	{
		if (patient == null)
		{
			throw new ArgumentNullException("patient");
		}
		// Anonymous means one of exactly two well-known ids.
		return patient.Id == WellKnownPatientIds.DefaultAnonymous || patient.Id == WellKnownPatientIds.AnonymousOnEcoInstruments;
	}

	public bool IsSessionPatient(Patient patient, Contact patientContact)
	{
		if (patient == null)
		{
			throw new ArgumentNullException("patient");
		}
		bool result = false;
		// When the session name value is empty or whitespace, no patient counts as a session
		// patient; a null contact or forename also gives false.
		if (!string.IsNullOrWhiteSpace(Signatures.SessionPatientNameValue))
		{
			result = patientContact?.Forename1?.Contains(Signatures.SessionPatientNameValue) ?? false;
		}
		return result;
	}

	public bool IsTrackingPatient(Patient patient)
	{
		return patient.PatientType == PatientType.ManagedByTrackingSystem;
	}

	public bool IsLocallyManagedPatient(Patient patient)
	{
		if (patient == null)
		{
			throw new ArgumentNullException("patient");
		}
		return patient.PatientType == PatientType.ManagedLocally;
	}
}
