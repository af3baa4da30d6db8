// Plain stand-in for DevExpress (not served here). The parts name these namespaces in using directives and use
// no type from them; each holds one empty type so that the directive resolves.
namespace DevExpress.Registrator
{
	internal static class NamespaceHolder
	{
	}
}

namespace DevExpress.XtraReports.Native.Frames
{
	internal static class NamespaceHolder
	{
	}
}

namespace DevExpress.XtraReports.Configuration
{
	internal static class NamespaceHolder
	{
	}
}

namespace DevExpress.XtraPrinting.DataNodes
{
	internal static class NamespaceHolder
	{
	}
}

namespace DevExpress.Data.Extensions
{
	internal static class NamespaceHolder
	{
	}
}
