namespace QuareVel.TestViewer.Common.Wpf.Resources;

/// <summary>
///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
/// </summary>
// Diese Klasse wurde von der StronglyTypedResourceBuilder-Klasse
// automatisch generiert, als ResGen das -Klasse über ein Tool wie ResGen oder Visual Studio generierte.
// Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei, und führen Sie dann ResGen
// mit der /str-Option erneut aus, oder erstellen Sie Ihr VS-Projekt neu.
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public class StringResources
{
  private static global::System.Resources.ResourceManager resourceMan;

  private static global::System.Globalization.CultureInfo resourceCulture;

  [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
  internal StringResources() { }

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
        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.TestViewer.Common.Wpf.Resources.StringResources", typeof(StringResources).Assembly);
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
  ///   Sucht eine lokalisierte Zeichenfolge, die Artifact: ähnelt.
  /// </summary>
  public static string Common_ArtifactColon
  {
    get
    {
      return ResourceManager.GetString("Common_ArtifactColon", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die dB ähnelt.
  /// </summary>
  public static string Common_Decibel
  {
    get
    {
      return ResourceManager.GetString("Common_Decibel", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die dBspl ähnelt.
  /// </summary>
  public static string Common_DecibelSpl
  {
    get
    {
      return ResourceManager.GetString("Common_DecibelSpl", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Hz ähnelt.
  /// </summary>
  public static string Common_Hertz
  {
    get
    {
      return ResourceManager.GetString("Common_Hertz", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die m ähnelt.
  /// </summary>
  public static string Common_Minutes_Abrevation
  {
    get
    {
      return ResourceManager.GetString("Common_Minutes_Abrevation", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die NA ähnelt.
  /// </summary>
  public static string Common_NotApplicable
  {
    get
    {
      return ResourceManager.GetString("Common_NotApplicable", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Stability ähnelt.
  /// </summary>
  public static string Common_StabilityColon
  {
    get
    {
      return ResourceManager.GetString("Common_StabilityColon", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Age Group: ähnelt.
  /// </summary>
  public static string TestSettingsView_AbrTestInformation_AgeGroup
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_AbrTestInformation_AgeGroup", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Click Rate: ähnelt.
  /// </summary>
  public static string TestSettingsView_AbrTestInformation_ClickRate
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_AbrTestInformation_ClickRate", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Polarity Type: ähnelt.
  /// </summary>
  public static string TestSettingsView_AbrTestInformation_PolarityType
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_AbrTestInformation_PolarityType", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Stimulus Type: ähnelt.
  /// </summary>
  public static string TestSettingsView_AbrTestInformation_StimulusType
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_AbrTestInformation_StimulusType", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Criterion: ähnelt.
  /// </summary>
  public static string TestSettingsView_AssrTestInformation_Criterion
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_AssrTestInformation_Criterion", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Stimulus/Bandwidth: ähnelt.
  /// </summary>
  public static string TestSettingsView_AssrTestInformation_StimulusBandWidth
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_AssrTestInformation_StimulusBandWidth", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Timeout: ähnelt.
  /// </summary>
  public static string TestSettingsView_AssrTestInformation_Timeout
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_AssrTestInformation_Timeout", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Device Name: ähnelt.
  /// </summary>
  public static string TestSettingsView_DeviceInfo_DeviceName
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_DeviceInfo_DeviceName", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Serial: ähnelt.
  /// </summary>
  public static string TestSettingsView_DeviceInfo_DeviceSerial
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_DeviceInfo_DeviceSerial", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Firmware Revision: ähnelt.
  /// </summary>
  public static string TestSettingsView_DeviceInfo_FirmwareRevision
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_DeviceInfo_FirmwareRevision", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Device Information ähnelt.
  /// </summary>
  public static string TestSettingsView_DeviceInfo_GroupTitle
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_DeviceInfo_GroupTitle", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Module Version: ähnelt.
  /// </summary>
  public static string TestSettingsView_DeviceInfo_ModuleVersion
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_DeviceInfo_ModuleVersion", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Calibration Status: ähnelt.
  /// </summary>
  public static string TestSettingsView_FieldDescription_CalibrationStatus
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_FieldDescription_CalibrationStatus", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die As fast as possible: ähnelt.
  /// </summary>
  public static string TestSettingsView_FieldDescription_Dpoae_AsFastAsPossible
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_FieldDescription_Dpoae_AsFastAsPossible", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die FM DPOAE: ähnelt.
  /// </summary>
  public static string TestSettingsView_FieldDescription_Dpoae_FmDpoae
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_FieldDescription_Dpoae_FmDpoae", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Multi Channel: ähnelt.
  /// </summary>
  public static string TestSettingsView_FieldDescription_Dpoae_MultiChannel
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_FieldDescription_Dpoae_MultiChannel", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Number of Recalibrations: ähnelt.
  /// </summary>
  public static string TestSettingsView_FieldDescription_Dpoae_NumberOfRecalibrations
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_FieldDescription_Dpoae_NumberOfRecalibrations", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die SNR: ähnelt.
  /// </summary>
  public static string TestSettingsView_FieldDescription_Dpoae_SnrCriterion
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_FieldDescription_Dpoae_SnrCriterion", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Leak Check: ähnelt.
  /// </summary>
  public static string TestSettingsView_FieldDescription_Oae_LeakCheck
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_FieldDescription_Oae_LeakCheck", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Overall Pass Criterion: ähnelt.
  /// </summary>
  public static string TestSettingsView_FieldDescription_Oae_OverallPassCriterion
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_FieldDescription_Oae_OverallPassCriterion", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Test Information ähnelt.
  /// </summary>
  public static string TestSettingsView_TestInformation_GroupTitle
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_TestInformation_GroupTitle", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Date: ähnelt.
  /// </summary>
  public static string TestSettingsView_TestInformation_TestDate
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_TestInformation_TestDate", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Duration: ähnelt.
  /// </summary>
  public static string TestSettingsView_TestInformation_TestDuration
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_TestInformation_TestDuration", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Name: ähnelt.
  /// </summary>
  public static string TestSettingsView_TestInformation_TestName
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_TestInformation_TestName", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Counter: ähnelt.
  /// </summary>
  public static string TestSettingsView_Transducer_Counter
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_Transducer_Counter", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Transducer Information ähnelt.
  /// </summary>
  public static string TestSettingsView_Transducer_GroupTitle
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_Transducer_GroupTitle", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Last Calibration Date: ähnelt.
  /// </summary>
  public static string TestSettingsView_Transducer_LastCalibrationDate
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_Transducer_LastCalibrationDate", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Next Calibration Date: ähnelt.
  /// </summary>
  public static string TestSettingsView_Transducer_NextCalibrationDate
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_Transducer_NextCalibrationDate", resourceCulture);
    }
  }

  /// <summary>
  ///   Sucht eine lokalisierte Zeichenfolge, die Undefined ähnelt.
  /// </summary>
  public static string TestSettingsView_Undefined
  {
    get
    {
      return ResourceManager.GetString("TestSettingsView_Undefined", resourceCulture);
    }
  }
}
