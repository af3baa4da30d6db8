/*
 * Decides for each member whether Json.NET reads and writes it. A member qualifies only when it is
 * a property whose getter and setter are both public. Every other member, fields included, keeps
 * its contract entry but is skipped in both directions.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace QuareVel.Serialization.Json.Common.Internal;

internal class FullPublicPropertyContractResolver : DefaultContractResolver
{
    public static readonly FullPublicPropertyContractResolver Instance = new();

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        if (member == null)
        {
            return null;
        }

        JsonProperty property = base.CreateProperty(member, memberSerialization);
        bool isFullPublicProperty = false;

        if (member.MemberType == MemberTypes.Property)
        {
            PropertyInfo pi = (PropertyInfo)member;
            var setter = pi.GetSetMethod();
            var getter = pi.GetGetMethod();
            // The parameterless GetSetMethod and GetGetMethod return only public accessors, so a
            // property declared { get; private set; } yields a null setter and is excluded.
            isFullPublicProperty = setter is not null && setter.IsPublic && getter is not null && getter.IsPublic;
        }

        // The flag is fixed once per member, so these predicates ignore the instance they receive.
        property.ShouldDeserialize = (object instance) => isFullPublicProperty;
        property.ShouldSerialize = (object instance) => isFullPublicProperty;

        return property;
    }
}
