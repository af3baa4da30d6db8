/*
 * Tests the data manipulation command service for Device on one data store. A test schema service
 * describes the Device table, it and the ADO.NET data layer are registered under the same data
 * store id, and the service resolved under that id is asked for column lists and commands. The
 * tests check that chosen columns come out under their mapped names with an optional alias, and
 * that unmapped properties and a null argument are refused.
 */
using System.Collections;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.IoC.Contracts.Services;
using Xunit;

namespace QuareVel.Database.Tests;

public class DataManipulationCommandTests
{
    /// <summary>
    /// Shared by the schema registration and the data layer registration, so the command service
    /// resolved under this id works against the Device table described here.
    /// </summary>
    private static readonly Guid DataStoreId = Guid.NewGuid();

    /// <summary>
    /// The schema a data access layer registers for its data store.
    /// </summary>
    private class DeviceSchemaInformationService : IProvideSchemaInformationService
    {
        private readonly Dictionary<Type, IDatabaseTable> _tables = new();

        /// <summary>
        /// Builds the table from Device's property names, renames Serial's column to SerialNumber
        /// and puts the primary key PK_Device on Id; Get ends the builder chain and yields the
        /// table.
        /// </summary>
        public DeviceSchemaInformationService(ICreateDatabaseSchemaDefinitionService<Device> definitionService) =>
            _tables[typeof(Device)] = definitionService.CreateTableUsingPropertyNames("Device")
                .MapColumnName(d => d.Serial, "SerialNumber").SetPrimaryKey("PK_Device", d => d.Id).Get();

        public bool Contains(Type entityType) => _tables.ContainsKey(entityType);
        public IDatabaseTable this[Type entityType] => _tables[entityType];
        public IEnumerator<KeyValuePair<Type, IDatabaseTable>> GetEnumerator() => _tables.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    private static ITypeResolverService Build() => Container.Build(t =>
    {
        t.TryRegisterTypeAsLifetimeScope<IProvideSchemaInformationService, DeviceSchemaInformationService>(DataStoreId);
        DataLayerAdoNetRegistrationFactory.RegisterServices(t, new[] { DataStoreId });
    });

    [Fact]
    public void ChosenColumnsAreListedUnderTheirColumnNames()
    {
        using var resolver = Build();
        var dml = resolver.Resolve<IProvideDataManipulationCommandService<Device>>(DataStoreId);

        // UseColumn calls accumulate on the same service instance: with alias "d" the list is
        // "d.[Id],d.[SerialNumber]", Serial appearing under its mapped column name.
        Assert.Equal("d.[Id],d.[SerialNumber]", dml.UseColumn(d => d.Id).UseColumn(d => d.Serial).GetColumnNames("d"));
        // IgnoreColumn drops Serial from the columns chosen before, leaving Id; a blank alias
        // gives the bare "[Id]" with no prefix or dot.
        Assert.Equal("[Id]", dml.IgnoreColumn(d => d.Serial).GetColumnNames(" "));
        // Reset clears the chosen columns, so the list is empty, and a null alias is accepted.
        Assert.Equal("", dml.Reset().GetColumnNames(null));
    }

    [Fact]
    public void UnknownPropertiesAreRejected()
    {
        using var resolver = Build();
        var dml = resolver.Resolve<IProvideDataManipulationCommandService<Device>>(DataStoreId);

        Assert.Throws<ArgumentException>(() => dml.UseColumn(d => d.Tags));
        // The projection names Id and Name while the value object has only Id; the test expects
        // ArgumentException for this mismatch.
        Assert.Throws<ArgumentException>(() => dml.WhereColumnValue(d => new { d.Id, d.Name }, new { Id = Guid.Empty }));
        Assert.Throws<ArgumentNullException>(() => dml.GetSelectCommand(null));
    }
}
