using QuareVel.PatientManagement.Model;

namespace QuareVel.Dto.PatientManagement
{
    /// <summary>
    /// Defines the relationship between contact type, contact and its contact address.
    /// </summary>
    public class DtoContactType
    {
        /// <summary>
        /// The contact type object.
        /// </summary>
        public ContactType ContactType { get; set; }

        /// <summary>
        /// The contact object.
        /// </summary>
        public Contact Contact { get; set; }

        /// <summary>
        /// The contact address object.
        /// </summary>
        public ContactAddress ContactAddress { get; set; }
    }
}
