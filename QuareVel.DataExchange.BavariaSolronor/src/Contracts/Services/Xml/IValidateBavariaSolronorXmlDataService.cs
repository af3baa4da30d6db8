/*
 * Checks serialized XML bytes and returns a success flag together with the validation error texts.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Xml
{
    using System.Collections.Generic;

    internal interface IValidateBavariaSolronorXmlDataService
    {
        (bool success, IEnumerable<string> validationErrors) Validate(byte[] serializedXmlDocument);
    }
}
