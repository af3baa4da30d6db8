/*
 * Checks the fluent schema definition service for the Device entity. One test chains table
 * creation, a column rename, a primary key and a unique index, then reads back the column names,
 * lengths, required flags, column types, the concurrency column and the ignored property. The
 * other test shows which refinements throw: a key set before the table exists, changes made after
 * the key is set, an unsupported concurrency column, and an index name that is too long. The
 * expected lengths, flags and types follow from how Device's properties are declared, so editing
 * Device changes these expectations.
 */
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using Xunit;

namespace QuareVel.Database.Tests;

public class SchemaDefinitionTests
{
    [Fact]
    public void EntityBecomesTableWithMappedColumnsKeyAndIndex()
    {
        using var resolver = Container.Build(_ => { });

        // Every refinement returns the same definition, so the chain builds one table and Get
        // hands it back.
        var table = resolver.Resolve<ICreateDatabaseSchemaDefinitionService<Device>>()
            .CreateTableUsingPropertyNames("Device")
            .MapColumnName(d => d.Serial, "SerialNumber")
            .SetPrimaryKey("PK_Device", d => d.Id)
            .AddIndex("IX_Device_Serial", d => d.Serial, isUnique: true)
            .Get();

        Assert.Equal("SerialNumber", table.GetColumnName(nameof(Device.Serial)));
        Assert.Equal(255, table.Columns[nameof(Device.Name)].DataLength);
        Assert.False(table.Columns[nameof(Device.Port)].IsRequired);
        Assert.True(table.Columns[nameof(Device.Kind)].IsRequired);
        Assert.Equal(DatabaseColumnType.Int16, table.Columns[nameof(Device.Kind)].DbType);
        Assert.Equal(nameof(Device.Modified), table.ConcurrencyCheckColumn.Name);
        Assert.DoesNotContain(table.Columns, c => c.Name == nameof(Device.Tags));
        Assert.Equal(nameof(Device.Id), Assert.Single(table.PrimaryKey.Columns).Name);
        Assert.True(table.Indexes["IX_Device_Serial"].IsUnique);
    }

    [Fact]
    public void InvalidRefinementsAreRejected()
    {
        using var resolver = Container.Build(_ => { });
        var definition = resolver.Resolve<ICreateDatabaseSchemaDefinitionService<Device>>();

        // No table exists yet because CreateTableUsingPropertyNames has not been called, so
        // setting a key is refused.
        Assert.Throws<InvalidOperationException>(() => definition.SetPrimaryKey("PK_Device", d => d.Id));

        // The same definition object keeps its state across these calls. Once the key is set,
        // column mapping and Ignore throw InvalidOperationException.
        definition.CreateTableUsingPropertyNames("Device").SetPrimaryKey("PK_Device", d => d.Id);
        Assert.Throws<InvalidOperationException>(() => definition.MapColumnDataLength(d => d.Port, 10));
        Assert.Throws<InvalidOperationException>(() => definition.Ignore(d => d.Name));
        Assert.Throws<NotSupportedException>(() => definition.SetConcurrencyCheckColumn(d => d.Name));
        // A name of 129 characters is rejected with ArgumentException instead of being truncated.
        Assert.Throws<ArgumentException>(() => definition.AddIndex(new string('I', 129), d => d.Name));
    }
}
