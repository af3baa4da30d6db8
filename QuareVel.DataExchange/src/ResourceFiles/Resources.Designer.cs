namespace QuareVel.DataExchange.ResourceFiles;

/// <summary>
///   A strongly-typed resource class for the messages of the data exchange streams.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Resources
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                resourceMan = new global::System.Resources.ResourceManager("QuareVel.DataExchange.ResourceFiles.Resources", typeof(Resources).Assembly);
            }
            return resourceMan;
        }
    }

    internal static global::System.Globalization.CultureInfo Culture
    {
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }

    internal static string FlatFileStreamWriter_FileAccessDenied
    {
        get { return ResourceManager.GetString("FlatFileStreamWriter_FileAccessDenied", resourceCulture); }
    }

    internal static string FlatFileStreamWriter_FileCloseException_IoFailure
    {
        get { return ResourceManager.GetString("FlatFileStreamWriter_FileCloseException_IoFailure", resourceCulture); }
    }

    internal static string FlatFileStreamWriter_FileCloseException_UnicodeSurrogate
    {
        get { return ResourceManager.GetString("FlatFileStreamWriter_FileCloseException_UnicodeSurrogate", resourceCulture); }
    }

    internal static string FlatFileStreamWriter_FileCloseException_WriterAlreadyClosed
    {
        get { return ResourceManager.GetString("FlatFileStreamWriter_FileCloseException_WriterAlreadyClosed", resourceCulture); }
    }

    internal static string FlatFileStreamWriter_FileOpenExceptionSystemDeviceName
    {
        get { return ResourceManager.GetString("FlatFileStreamWriter_FileOpenExceptionSystemDeviceName", resourceCulture); }
    }

    internal static string FlatFileStreamWriter_FileOpenException_AccessDenied
    {
        get { return ResourceManager.GetString("FlatFileStreamWriter_FileOpenException_AccessDenied", resourceCulture); }
    }

    internal static string FlatFileStreamWriter_FileOpenException_FilenameHasInvalidSyntax
    {
        get { return ResourceManager.GetString("FlatFileStreamWriter_FileOpenException_FilenameHasInvalidSyntax", resourceCulture); }
    }

    internal static string FlatFileStreamWriter_FileOpenException_InvalidPath
    {
        get { return ResourceManager.GetString("FlatFileStreamWriter_FileOpenException_InvalidPath", resourceCulture); }
    }

    internal static string NoFileName
    {
        get { return ResourceManager.GetString("NoFileName", resourceCulture); }
    }

    internal static string PathTooLongExceptionMessage
    {
        get { return ResourceManager.GetString("PathTooLongExceptionMessage", resourceCulture); }
    }
}
