/*
 * Archive formats; Zip is explicitly 10, so default(ArchiveType), 0, matches no member.
 */
namespace QuareVel.Infrastructure.Archive.Contracts.Model {

    public enum ArchiveType {
        Zip = 10
    }
}
