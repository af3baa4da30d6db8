// Plain stand-in for DevExpress (not served here): the bindings that give report controls their values from
// the data rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace DevExpress.XtraReports.UI;

/// <summary>Sets a control property from a field path of the data source, e.g. "Patient.PatientRecordNumber".</summary>
public class XRBinding
{
	public XRBinding(string propertyName, object dataSource, string dataMember, string formatString = null)
	{
		PropertyName = propertyName;
		DataSource = dataSource;
		DataMember = dataMember;
		FormatString = formatString;
	}

	public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null) { }

	public string PropertyName { get; }
	public object DataSource { get; }
	public string DataMember { get; }
	public string FormatString { get; set; }

	/// <summary>The value for the row being printed: the row itself when the binding's source is the list being printed, else the source's first row.</summary>
	internal object GetValue(object row, object rowSource)
	{
		object item = row;
		if (DataSource != null && !ReferenceEquals(DataSource, rowSource))
		{
			item = DataRows.Of(DataSource).FirstOrDefaultRow();
		}

		return DataRows.GetMemberValue(item, DataMember);
	}
}

public class XRBindingCollection : Collection<XRBinding>
{
	public void AddRange(IEnumerable<XRBinding> bindings)
	{
		foreach (var binding in bindings) Add(binding);
	}

	public XRBinding this[string propertyName]
	{
		get
		{
			foreach (var binding in this)
				if (binding.PropertyName == propertyName) return binding;
			return null;
		}
	}
}

/// <summary>Sets a control property from an expression of field paths such as "[Patient].[PatientRecordNumber]".</summary>
public class ExpressionBinding
{
	public ExpressionBinding(string eventName, string propertyName, string expression)
	{
		EventName = eventName;
		PropertyName = propertyName;
		Expression = expression;
	}

	public ExpressionBinding(string propertyName, string expression) : this("BeforePrint", propertyName, expression) { }

	public string EventName { get; set; }
	public string PropertyName { get; set; }
	public string Expression { get; set; }

	/// <summary>A lone field path yields the field's value; several parts joined by "+" are joined as text.</summary>
	internal object Evaluate(object row)
	{
		if (string.IsNullOrWhiteSpace(Expression)) return null;

		var parts = Expression.Split('+');
		if (parts.Length == 1) return EvaluateTerm(parts[0].Trim(), row);

		var text = new System.Text.StringBuilder();
		foreach (var part in parts) text.Append(Convert.ToString(EvaluateTerm(part.Trim(), row)));
		return text.ToString();
	}

	private static object EvaluateTerm(string term, object row)
	{
		if (term.Length >= 2 && term[0] == '\'' && term[term.Length - 1] == '\'')
			return term.Substring(1, term.Length - 2).Replace("''", "'");

		var fields = FieldPattern.Matches(term);
		if (fields.Count == 0) return term;

		var path = new List<string>();
		foreach (Match field in fields) path.Add(field.Groups[1].Value);
		return DataRows.GetMemberValue(row, string.Join(".", path));
	}

	private static readonly Regex FieldPattern = new(@"\[([^\]]+)\]");
}

public class ExpressionBindingCollection : Collection<ExpressionBinding>
{
	public void AddRange(IEnumerable<ExpressionBinding> bindings)
	{
		foreach (var binding in bindings) Add(binding);
	}
}

/// <summary>Reads the rows of a data source and the values of field paths in a row.</summary>
internal static class DataRows
{
	/// <summary>The rows of a source: a list's items, a type's none, a single object itself.</summary>
	public static IList Of(object dataSource)
	{
		switch (dataSource)
		{
			case null:
				return Array.Empty<object>();
			case DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource:
				return Of(objectDataSource.DataSource);
			case Type:
				return Array.Empty<object>();
			case string:
				return new[] { dataSource };
			case IList list:
				return list;
			case IListSource listSource:
				return listSource.GetList();
			case IEnumerable enumerable:
				var rows = new List<object>();
				foreach (var item in enumerable) rows.Add(item);
				return rows;
			default:
				return new[] { dataSource };
		}
	}

	public static object FirstOrDefaultRow(this IList rows) => rows.Count > 0 ? rows[0] : null;

	/// <summary>Follows a dotted path of properties (or dictionary keys) from the row.</summary>
	public static object GetMemberValue(object row, string path)
	{
		if (string.IsNullOrEmpty(path)) return row;

		object current = row;
		foreach (var name in path.Split('.'))
		{
			if (current == null) return null;
			if (current is IDictionary dictionary)
			{
				current = dictionary.Contains(name) ? dictionary[name] : null;
				continue;
			}

			var property = TypeDescriptor.GetProperties(current).Find(name, true);
			if (property == null) return null;
			current = property.GetValue(current);
		}

		return current;
	}
}
