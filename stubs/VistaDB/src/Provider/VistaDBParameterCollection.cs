// Stand-in for VistaDB, handing the work on to SQLite: the parameters of a VistaDBCommand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace VistaDB.Provider;

/// <summary>
/// The <see cref="VistaDBParameter"/>s of a command, found by name with or without the "@".
/// </summary>
public class VistaDBParameterCollection : DbParameterCollection
{
    private readonly List<VistaDBParameter> _parameters = new();

    public override int Count => _parameters.Count;

    public override object SyncRoot => ((ICollection)_parameters).SyncRoot;

    internal IEnumerable<VistaDBParameter> Items => _parameters;

    public override int Add(object value)
    {
        _parameters.Add((VistaDBParameter)value);
        return _parameters.Count - 1;
    }

    public override void AddRange(Array values)
    {
        foreach (var value in values)
        {
            Add(value);
        }
    }

    public override void Clear() => _parameters.Clear();

    public override bool Contains(object value) => value is VistaDBParameter parameter && _parameters.Contains(parameter);

    public override bool Contains(string value) => IndexOf(value) >= 0;

    public override void CopyTo(Array array, int index) => ((ICollection)_parameters).CopyTo(array, index);

    public override IEnumerator GetEnumerator() => _parameters.GetEnumerator();

    public override int IndexOf(object value) => value is VistaDBParameter parameter ? _parameters.IndexOf(parameter) : -1;

    public override int IndexOf(string parameterName) =>
        _parameters.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), parameterName?.TrimStart('@'), StringComparison.OrdinalIgnoreCase));

    public override void Insert(int index, object value) => _parameters.Insert(index, (VistaDBParameter)value);

    public override void Remove(object value) => _parameters.Remove((VistaDBParameter)value);

    public override void RemoveAt(int index) => _parameters.RemoveAt(index);

    public override void RemoveAt(string parameterName) => _parameters.RemoveAt(IndexOf(parameterName));

    protected override DbParameter GetParameter(int index) => _parameters[index];

    protected override DbParameter GetParameter(string parameterName) =>
        _parameters.ElementAtOrDefault(IndexOf(parameterName)) ?? throw new IndexOutOfRangeException($"Parameter \"{parameterName}\" not found.");

    protected override void SetParameter(int index, DbParameter value) => _parameters[index] = (VistaDBParameter)value;

    protected override void SetParameter(string parameterName, DbParameter value) => _parameters[IndexOf(parameterName)] = (VistaDBParameter)value;
}
