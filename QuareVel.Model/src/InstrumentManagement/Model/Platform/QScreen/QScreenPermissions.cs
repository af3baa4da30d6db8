namespace QuareVel.InstrumentManagement.Model.Platform.QScreen;

using System;

/// <summary>
/// Defines fourteen Guid permission identifiers for QScreen devices. They cover basic and enhanced
/// screening, patient add, edit, edit without tests and delete, the to-do list, settings, user
/// password, modem transfer, quick tests, and use of the photo camera, QR and barcode scanner and
/// simplified test viewer. Each value is parsed from its string once, when the class is first
/// initialized.
/// </summary>
public static class QScreenPermissions
{
    /// <summary>
    /// Basic and enhanced screening get separate identifiers here, while AccuScreen and Algo 7i use
    /// one combined basic-and-enhanced test permission.
    /// </summary>
    public static Guid QScreenAllowBasicScreening = new Guid( "540FDECA-766A-44C9-87FD-7DF29F954DA3" );

    public static Guid QScreenAllowEnhancedScreening = new Guid( "E7390683-0C17-4929-9C88-E6EE45607371" );

    public static Guid QScreenAddPatients = new Guid( "F0FC62ED-1B0E-4BE4-8F39-4F2EE800FC9D" );

    public static Guid QScreenEditPatients = new Guid( "88FB8CB2-AE3A-4142-BE50-7127E5AC0BCF" );

    public static Guid QScreenDeletePatients = new Guid( "A47E7AAE-A2CF-446E-A5B5-55D67A8437FD" );

    public static Guid QScreenEditPatientWithoutTests = new Guid( "DA2FE497-048A-4C32-B94C-3437B207D524" );

    public static Guid QScreenEditToDoList = new Guid( "F227C0AD-F0B1-4546-933D-70AA1DE61292" );

    public static Guid QScreenEditSettings = new Guid( "32ADC3CB-5D02-458A-B659-ED351B210394" );

    public static Guid QScreenChangeUserPassword = new Guid( "93098869-56EF-4C08-AB84-1D29299C1A41" );

    public static Guid QScreenExecuteModemTransfer = new Guid( "39504454-6E14-4EB6-88AF-BEECCF7AED26" );

    public static Guid QScreenExecuteQuickTests = new Guid( "3B3DD564-3A2B-4E47-8F36-25ACBD760547" );

    public static Guid QScreenUsePhotoCamera = new Guid( "D1BC7BC8-835B-39D1-70A2-2D7A71B78655" );

    public static Guid QScreenUseQrAndBarcodeScanner = new Guid( "2E990E14-AABE-3DF8-1FA9-9B05DBDDE490" );

    public static Guid QScreenUseSimplifiedTestViewer = new Guid( "1C929520-8F36-39E1-B0AF-19FC70DCDA30" );
}
