/*
 * Bundles one contact with one contact address in a single object.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.Dto.ContactManagement
{
	public class DtoContact
	{
		public Contact Contact { get; set; }
		public ContactAddress ContactAddress { get; set; }
	}
}
