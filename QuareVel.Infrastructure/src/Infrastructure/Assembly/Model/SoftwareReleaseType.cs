/*
 * Release stages; Undefined comes first, so an unset value is Undefined.
 */
namespace QuareVel.Infrastructure.Assembly.Model {


    public enum SoftwareReleaseType {
        Undefined,
        Nightly,
        Evaluation,
        Beta,
        RC,
        Release
    }
}
