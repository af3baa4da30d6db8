/*
 * A nullable health flag together with a free-text health description.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideHealthInformation
    {
        bool? IsHealthy { get; set; }
        string HealthInformation { get; set; }
    }
}
