// Plain stand-in for DevExpress (not served here): a report data source that hands on an object, a list or a type.
using System;
using System.ComponentModel;

namespace DevExpress.DataAccess.ObjectBinding;

public class ObjectDataSource : Component, ISupportInitialize
{
	public ObjectDataSource() { }

	public ObjectDataSource(IContainer container) => container?.Add(this);

	public string Name { get; set; } = string.Empty;

	public object DataSource { get; set; }

	public Type DataSourceType { get; set; }

	public string DataMember { get; set; } = string.Empty;

	public void BeginInit() { }

	public void EndInit() { }
}
