/*
 * Read-only lookup of table definitions by entity type: enumerable as type and table pairs, with
 * Contains and a get-only indexer keyed by Type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PATH.Database.Contracts.Model.Schema.Column;

namespace PATH.Database.Contracts.Services.Schema;

public interface IProvideSchemaInformationService : IEnumerable<KeyValuePair<Type, IDatabaseTable>>
{
    bool Contains(
        [DisallowNull]Type entityType);

    IDatabaseTable this[
        [DisallowNull]Type entityType]
    { get; }
}
