/*
 * Returns one instrument with its user and facility association collections. Common settings are
 * typed as object, so a value of any shape can be stored.
 */
using QuareVel.InstrumentManagement.Model;
using System.Collections.Generic;

namespace QuareVel.Dto.InstrumentManagement
{
	public class DtoInstrumentUsersAndFacilitiesLoadResult
	{
		public Instrument Instrument { get; set; }
		public IEnumerable<InstrumentUserAssociation> InstrumentUserAssociations { get; set; }
		public IEnumerable<InstrumentFacilityAssociation> InstrumentFacilityAssociations { get; set; }
		public object CommonSettings { get; set; }
	}
}
