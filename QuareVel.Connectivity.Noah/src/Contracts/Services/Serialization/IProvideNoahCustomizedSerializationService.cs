/*
 * Declares serialization of one entity or a collection of entities to bytes. Configuration is an
 * untyped, settable object.
 */
using System.Collections.Generic;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Connectivity.Noah.Contracts.Services.Serialization
{
	public interface IProvideNoahCustomizedSerializationService
	{
        object Configuration { get; set; }

		[return: NotNull]
		byte[] SerializeSingleTest<T>([NotNull] T entity) where T : class;

		/// <summary>
		/// IEnumerable&lt;object&gt; is covariant only over reference types, so List&lt;string&gt;
		/// satisfies this constraint but List&lt;int&gt; does not.
		/// </summary>
		byte[] SerializeMultipleTests<T>([NotNull] T testEntities) where T : IEnumerable<object>;
	}
}
