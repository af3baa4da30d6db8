namespace QuareVel.TestViewer.Common.Wpf.Resources;

/// <summary>
///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
/// </summary>
// Diese Klasse wurde von der StronglyTypedResourceBuilder-Klasse
// automatisch generiert, als ResGen das -Klasse über ein Tool wie ResGen oder Visual Studio generierte.
// Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei, und führen Sie dann ResGen
// mit der /str-Option erneut aus, oder erstellen Sie Ihr VS-Projekt neu.
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public class IconResources
{
  private static global::System.Resources.ResourceManager resourceMan;

  private static global::System.Globalization.CultureInfo resourceCulture;

  [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
  internal IconResources() { }

  /// <summary>
  ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
  public static global::System.Resources.ResourceManager ResourceManager
  {
    get
    {
      if (object.ReferenceEquals(resourceMan, null))
      {
        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.TestViewer.Common.Wpf.Resources.IconResources", typeof(IconResources).Assembly);
        resourceMan = temp;
      }
      return resourceMan;
    }
  }

  /// <summary>
  ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
  ///   Threads für alle Ressourcenzuordnungen, die dieser stark typisierten Ressourcenklasse zugeordnet sind.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
  public static global::System.Globalization.CultureInfo Culture
  {
    get
    {
      return resourceCulture;
    }
    set
    {
      resourceCulture = value;
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
  /// </summary>
  public static global::System.Drawing.Bitmap AdaptiveNoiseCancellingOff
  {
    get
    {
      object obj = ResourceManager.GetObject("AdaptiveNoiseCancellingOff", resourceCulture);
      return ((global::System.Drawing.Bitmap)(obj));
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
  /// </summary>
  public static global::System.Drawing.Bitmap AdaptiveNoiseCancellingOn
  {
    get
    {
      object obj = ResourceManager.GetObject("AdaptiveNoiseCancellingOn", resourceCulture);
      return ((global::System.Drawing.Bitmap)(obj));
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
  /// </summary>
  public static global::System.Drawing.Bitmap ClockBar
  {
    get
    {
      object obj = ResourceManager.GetObject("ClockBar", resourceCulture);
      return ((global::System.Drawing.Bitmap)(obj));
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
  /// </summary>
  public static global::System.Drawing.Bitmap NoiseBar
  {
    get
    {
      object obj = ResourceManager.GetObject("NoiseBar", resourceCulture);
      return ((global::System.Drawing.Bitmap)(obj));
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
  /// </summary>
  public static global::System.Drawing.Bitmap TestIncomplete
  {
    get
    {
      object obj = ResourceManager.GetObject("TestIncomplete", resourceCulture);
      return ((global::System.Drawing.Bitmap)(obj));
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
  /// </summary>
  public static global::System.Drawing.Bitmap TestPass
  {
    get
    {
      object obj = ResourceManager.GetObject("TestPass", resourceCulture);
      return ((global::System.Drawing.Bitmap)(obj));
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Ressource des Typs System.Drawing.Bitmap.
  /// </summary>
  public static global::System.Drawing.Bitmap TestRefer
  {
    get
    {
      object obj = ResourceManager.GetObject("TestRefer", resourceCulture);
      return ((global::System.Drawing.Bitmap)(obj));
    }
  }
}
