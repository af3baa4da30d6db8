using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace QuareVel.Kernel.Extensions.JsonSerialization
{
	/// <summary>
	/// Limits JSON reading and writing to properties whose getter and setter are both public;
	/// fields and other members are never written or read.
	/// </summary>
	internal class FullPublicPropertyContractResolver : DefaultContractResolver
	{
		public static readonly FullPublicPropertyContractResolver Instance = new FullPublicPropertyContractResolver();

		/// <summary>
		/// Creates a property that is only serialized and deserialized if it has a public getter and a public setter.
		/// </summary>
		/// <param name="member"><see cref="MemberInfo"/> of the member.</param>
		/// <param name="memberSerialization">Json member serialization.</param>
		/// <returns>Created property.</returns>
		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			var property = base.CreateProperty(member, memberSerialization);

			var isFullPublicProperty = false;
			if (member.MemberType == MemberTypes.Property)
			{
				var pi = (PropertyInfo) member;
				var setter = pi.GetSetMethod();
				var getter = pi.GetGetMethod();

				// GetSetMethod and GetGetMethod without arguments return only public accessors, so
				// a private or missing accessor leaves this false.
				isFullPublicProperty = (setter != null && setter.IsPublic && getter != null && getter.IsPublic);
			}

			// The flag is captured once per member, so the predicates ignore the instance and give
			// the same answer for every object.
			property.ShouldDeserialize = instance => isFullPublicProperty;
			property.ShouldSerialize = instance => isFullPublicProperty;

			return property;
		}
	}
}
