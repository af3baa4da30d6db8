// Plain stand-in for DevExpress (utilities): the list of classes that stored documents may be deserialized into.
using System.Collections.Generic;

namespace DevExpress.Utils;

public static class DeserializationSettings
{
    private static readonly HashSet<Type> TrustedClasses = new();

    public static void RegisterTrustedClass(Type type)
    {
        if (type is null)
        {
            throw new ArgumentNullException(nameof(type));
        }

        lock (TrustedClasses)
        {
            TrustedClasses.Add(type);
        }
    }
}
