/*
 * Contract with one call that sets up logging.
 */
namespace QuareVel.Infrastructure.Logging.Contracts.Services {


    public interface IConfigureLoggingService
    {
        void Configure();
    }
}
