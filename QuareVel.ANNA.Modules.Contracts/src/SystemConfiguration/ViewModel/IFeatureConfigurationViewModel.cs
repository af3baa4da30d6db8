/*
 * IFeatureConfigurationViewModel is an empty contract with no members to implement.
 */
namespace QuareVel.ANNA.Modules.Contracts.SystemConfiguration.ViewModel;

public interface IFeatureConfigurationViewModel
{
}
