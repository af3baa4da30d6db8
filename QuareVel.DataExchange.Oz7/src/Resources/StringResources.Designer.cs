namespace QuareVel.DataExchange.Oz7.Resources;

/// <summary>
///   A strongly-typed resource class, for looking up localized strings.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class StringResources
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                resourceMan = new global::System.Resources.ResourceManager("QuareVel.DataExchange.Oz7.Resources.StringResources", typeof(StringResources).Assembly);
            }
            return resourceMan;
        }
    }

    internal static global::System.Globalization.CultureInfo Culture
    {
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }

    internal static string Oz7ExportService_Label_ExportSelection
    {
        get { return ResourceManager.GetString("Oz7ExportService_Label_ExportSelection", resourceCulture); }
    }

    internal static string Oz7ExportService_Label_FolderName
    {
        get { return ResourceManager.GetString("Oz7ExportService_Label_FolderName", resourceCulture); }
    }

    internal static string Oz7ExportService_Message_ConfigurationNotAvailable
    {
        get { return ResourceManager.GetString("Oz7ExportService_Message_ConfigurationNotAvailable", resourceCulture); }
    }

    internal static string Oz7ExportService_Message_NoTestDataReminder
    {
        get { return ResourceManager.GetString("Oz7ExportService_Message_NoTestDataReminder", resourceCulture); }
    }

    internal static string Oz7ExportService_Text_NotApplicable
    {
        get { return ResourceManager.GetString("Oz7ExportService_Text_NotApplicable", resourceCulture); }
    }
}
