/*
 * Adapts the DevExpress IViewLocator to the container. ResolveView asks the type resolver for the
 * given type name with an empty argument array, and the other two locator members throw
 * NotSupportedException. Because the Obsolete attribute is set with true, any reference to this
 * class is a compile error.
 */
using DevExpress.Mvvm.UI;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.Services;

[Obsolete("Closed due to threading issues with splash screen of DevExpress", true)]
internal class DevExpressCustomViewLocatorService : IViewLocator
{
    private readonly ITypeResolverService _typeResolverService;

    public DevExpressCustomViewLocatorService(ITypeResolverService typeResolverService)
    {
        if (typeResolverService is null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        _typeResolverService = typeResolverService;
    }

    public object? ResolveView(string typeName)
    {
        object view = _typeResolverService.Resolve(typeName, []);

        return view;
    }

    public Type ResolveViewType(string typeName)
        => throw new NotSupportedException();

    public string GetViewTypeName(Type type)
        => throw new NotSupportedException();
}
