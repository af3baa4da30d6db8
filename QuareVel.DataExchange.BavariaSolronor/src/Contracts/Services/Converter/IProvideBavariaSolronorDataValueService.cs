/*
 * Supplies export field strings from optional input, each call bounded by a length argument.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter
{
    internal interface IProvideBavariaSolronorDataValueService
    {
        public string GetMinNumericString(int minLength = 0, string? value = default);
        public string GetString(int maxLength = 250, string? value = default);
        /// <summary>
        /// A call with only one string after maxLength binds to the two-parameter overload, since
        /// C# prefers a method that needs no params expansion.
        /// </summary>
        public string GetString(int maxLength = 250, string? separator = null, params string?[] values);
    }
}
