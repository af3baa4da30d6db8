/*
 * Short-backed codes 0 to 5 without gaps; default(ContactProtocolType) is zero, which is
 * Telephone.
 */
namespace QuareVel.NoteManagement.Model
{
    public enum ContactProtocolType : short
    {
        Telephone = 0x00,
        Videoconference = 0x01,
        Email = 0x02,
        Person = 0x03,
        PatientMerger = 0x04,
        ConflictResolver = 0x05,
    }
}
