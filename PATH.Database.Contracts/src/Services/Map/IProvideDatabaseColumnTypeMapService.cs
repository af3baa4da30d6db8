/*
 * Maps a CLR property type to a DatabaseColumnType; TryGet yields a nullable value alongside its
 * bool result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using PATH.Database.Contracts.Model.Schema.Column;

namespace PATH.Database.Contracts.Services.Map;

public interface IProvideDatabaseColumnTypeMapService
{
    bool IsSupportedType(
        [DisallowNull]Type propertyType);

    bool TryGet([DisallowNull]Type propertyType,
            out DatabaseColumnType? dbColumnType);
}
