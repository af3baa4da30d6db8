/*
 * Declares a serializer from any reference-type entity to a byte array annotated as never null,
 * with an untyped settable Configuration.
 */
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Serialization
{
	public interface IProvideNoahXmlSerializationService
	{
		object Configuration { get; set; }

		[return: NotNull]
		byte[] Serialize<T>([NotNull] T entity) where T : class;
	}
}
