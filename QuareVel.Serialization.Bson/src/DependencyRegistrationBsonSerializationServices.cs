/*
 * Registers the BSON serializer and deserializer with the container for a lifetime scope. Each
 * class is mapped twice: once to the general byte[] entity contract and once to the JSON-flavoured
 * byte[] contract, so callers of either interface resolve the same BSON class.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.Serialization.Bson.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Contracts.Services;

namespace QuareVel.Serialization.Bson
{
    public static class DependencyRegistrationBsonSerializationServices
    {
        public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
        {
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEntitySerializationProviderService<byte[]>, BsonEntitySerializationProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IEntityDeserializationProviderService<byte[]>, BsonEntityDeserializationProviderService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideJsonSerializationService<byte[]>, BsonEntitySerializationProviderService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideJsonDeserializationService<byte[]>, BsonEntityDeserializationProviderService>();
        }
    }
}
