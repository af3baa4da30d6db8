/*
 * Declares an internal class whose only member is an empty parameterless constructor.
 */
namespace QuareVel.AdoNetCore.VistaDb.Services.Maintenance
{
    internal class WatchVistaDbFilesService
    {
        public WatchVistaDbFilesService()
        {
        }
    }
}
