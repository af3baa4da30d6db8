/*
 * Contract that turns a categorized message container into a sequence of hub-side items.
 */
namespace QuareVel.Messaging.Contracts.Services;

public interface IConvertMessageCategoryService<TCategory, out TMessageHubType>
{
    IEnumerable<TMessageHubType> Get(IMessagingService<TCategory> containerContent);
}
