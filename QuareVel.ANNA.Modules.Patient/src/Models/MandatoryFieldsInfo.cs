/*
 * Tracks which patient fields are mandatory in three alternative groups and whether each field has
 * been marked valid. The constructor builds the groups from the group flags on each field
 * configuration, with every field starting invalid. SetFieldNumberValid updates that field in
 * every group, and IsAnyGroupValid reports whether some non-empty group has all its fields valid.
 */
using System.Collections.Generic;
using System.Linq;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Modules.Patient.Models;

public class MandatoryFieldsInfo
{
	private IEnumerable<IEnumerable<(bool isFieldValid, (PatientFieldNumber FieldNumber, string DisplayName))>> Groups { get; set; }

	public MandatoryFieldsInfo(IEnumerable<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>> fieldConfigurations)
	{
		var permanentConfigurations = fieldConfigurations.ToList();

		// A configuration flagged for several groups appears in each of them.
		Groups = new[]
		{
			permanentConfigurations.Where(fc => fc.FieldPresence.HasFlag(FieldPresenceType.MandatoryGroup1)).Select(fc => (false, (fc.FieldNumber, fc.DisplayName))),
			permanentConfigurations.Where(fc => fc.FieldPresence.HasFlag(FieldPresenceType.MandatoryGroup2)).Select(fc => (false, (fc.FieldNumber, fc.DisplayName))),
			permanentConfigurations.Where(fc => fc.FieldPresence.HasFlag(FieldPresenceType.MandatoryGroup3)).Select(fc => (false, (fc.FieldNumber, fc.DisplayName))),
		};
	}

	public bool IsAnyGroupValid => Groups.Any(group =>
	{
		var groupList = group.ToList();
		// An empty group never counts as valid, so a group with no flagged fields cannot satisfy
		// the check.
		return groupList.Any() && groupList.All(item => item.isFieldValid);
	});

	/// <summary>
	/// Distinct collapses a field that appears in more than one group into one entry.
	/// </summary>
	public IEnumerable<(PatientFieldNumber FieldNumber, string DisplayName)> MandatoryFieldsInformation =>
		Groups.SelectMany(group => group.Select(item => (item.Item2.FieldNumber, item.Item2.DisplayName))).Distinct();


	public bool IsFieldNumberRequired(PatientFieldNumber fieldNumber)
	{
		return MandatoryFieldsInformation.Any(item => item.FieldNumber == fieldNumber);
	}

	public void SetFieldNumberValid(PatientFieldNumber fieldNumber, bool isFieldValid)
	{
		// Groups are lazy queries, so each call adds another Select layer that is evaluated on
		// every later read.
		Groups = Groups.Select(group =>
			group.Select(item => item.Item2.FieldNumber == fieldNumber ? (isFieldValid, item.Item2) : (item.isFieldValid, item.Item2))
		);
	}

}
