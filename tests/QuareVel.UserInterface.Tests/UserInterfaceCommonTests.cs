/*
 * Tests for shared user-interface services, each obtained through `Container.Resolve` with a
 * registration method: the sub-report registry, the language font lookup, the WinForms image and
 * save-as dialog services, plus the OK/Cancel button factory and the editable device and state
 * models. The two registry tests share the static `DetailReportSignature` and build their keys
 * through `Information`.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Input;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.UserInterface.Common;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;
using QuareVel.UserInterface.Contracts.Gui.Services.Images;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using QuareVel.UserInterface.WindowsForms;

namespace QuareVel.UserInterface.Tests;

public class UserInterfaceCommonTests
{
    /// <summary>
    /// Generated once per run, so the registry tests key on a value that no other code can have
    /// registered; a lookup with a new Guid stands for a key that was never registered.
    /// </summary>
    private static readonly Guid DetailReportSignature = Guid.NewGuid();

    /// <summary>
    /// All key fields except the signature are fixed, so two informations built here differ only in
    /// `SubReportType` and `DetailReportSignature`.
    /// </summary>
    private static SubReportInformation Information(Type subReportType, Guid? signature) =>
        new() { PaperFormat = ReportPaperFormat.A4, PageConsumption = SubReportPageConsumption.HalfPage, ContentType = SubReportContentType.PatientComment, SubReportType = subReportType, DetailReportSignature = signature };

    [Fact]
    public void SubReportsRegisteredInTheContainerAreFoundByTheirKeys()
    {
        var registry = Container.Resolve<IProvideSubReportRegistrationService>(DependencyRegistrationUserInterfaceCommon.RegisterServices);
        registry.Register(Information(typeof(string), DetailReportSignature));

        // The lookup passes a null `SubReportType` and still matches, so the type is the stored
        // value and not part of the key.
        Assert.True(registry.TryGet(Information(null, DetailReportSignature), out var subReportType));
        Assert.Equal(typeof(string), subReportType);
        // On a miss `TryGet` returns false and also resets the out value to null instead of
        // leaving the previous `typeof(string)` in place.
        Assert.False(registry.TryGet(Information(null, Guid.NewGuid()), out subReportType));
        Assert.Null(subReportType);
        Assert.Throws<ArgumentNullException>(() => registry.Register(null));
    }

    [Fact]
    public void ReRegisteringAKeyWithAnotherSubReportTypeReplacesTheOldOne()
    {
        var registry = Container.Resolve<IProvideSubReportRegistrationService>(DependencyRegistrationUserInterfaceCommon.RegisterServices);
        registry.Register(Information(typeof(string), DetailReportSignature));
        // Same key, different type: the assertion below expects the later registration to win
        // rather than throw or be ignored.
        registry.Register(Information(typeof(int), DetailReportSignature));

        Assert.True(registry.TryGet(Information(null, DetailReportSignature), out var subReportType));
        Assert.Equal(typeof(int), subReportType);
    }

    [Fact]
    public void OnlyJapaneseGetsALanguageSpecificFont()
    {
        var fonts = Container.Resolve<IProvideLanguageSpecificFont>(DependencyRegistrationUserInterfaceCommon.RegisterServices);

        Assert.Equal("MS Mincho", fonts.GetFontName(new CultureInfo("ja-JP")));
        Assert.Null(fonts.GetFontName(new CultureInfo("de-DE")));
        Assert.Throws<ArgumentNullException>(() => fonts.GetFontName(null));
    }

    [Fact]
    public void OkComesBeforeCancelAndEachButtonKeepsItsCommand()
    {
        // Two separate instances of the do-nothing command, so the sequence check below can tell
        // which button got which.
        ICommand ok = new Command(), cancel = new Command();

        var buttons = UiButtonFactory.CreateOkCancelButtons(ok, cancel).ToList();

        // `Command` does not override `Equals`, so this compares by reference and proves each
        // button holds the exact instance it was given.
        Assert.Equal(new[] { ok, cancel }, buttons.Select(b => b.Command));
        Assert.Equal(DialogResources.UiButton_ButtonText_Ok, buttons[0].Text);
        Assert.True(buttons[0].IsDefault && !buttons[0].IsCancel);
        Assert.True(buttons[1].IsCancel && !buttons[1].IsDefault);
    }

    [Fact]
    public void FileDialogDependenciesTurnStoredImagesIntoImagesAndOfferASaveAsDialog()
    {
        var images = Container.Resolve<IProvideImageService<Image>>(DependencyRegistrationUserInterfaceWindowsForms.RegisterFileDialogDependencies);

        // `using` disposes the image, since `Image` holds unmanaged resources.
        using var image = images.Get(TestViewerResources.Audiology_TestResult_Pass);

        Assert.Equal(new Size(1, 1), image.Size);
        // An empty byte array yields null rather than an exception.
        Assert.Null(images.Get(new byte[0]));
        Assert.NotNull(Container.Resolve<IProvideFileSaveAsDialogService>(DependencyRegistrationUserInterfaceWindowsForms.RegisterFileDialogDependencies));
    }

    [Fact]
    public void CommittingARenamedDeviceKeepsItsData()
    {
        // `IsNew` starts true so that the assertions below can show `Commit` clearing it.
        var device = new DeviceInformationItemModel { DeviceName = "Old", DeviceTypeCode = 5, ConnectionString = "COM3", Serial = "S1", BatteryLoad = 80, MemoryUsed = 40, IsNew = true };
        device.DeviceName.Value = "New";

        device.Commit();

        // `DeviceName.Value` reads the edited value, and the other fields must come through
        // `Commit` unchanged.
        Assert.Equal(("New", 5, "COM3", "S1", 80, 40, false), (device.DeviceName.Value, device.DeviceTypeCode, device.ConnectionString, device.Serial, device.BatteryLoad, device.MemoryUsed, device.IsSynchronizationAllowed));
        Assert.False(device.IsChanged || device.IsNew);
    }

    [Fact]
    public void RevertingAnInvalidEditLetsEditorsSeeTheErrorCleared()
    {
        // Built with "Old" and then edited to "", so `Revert` has an original value to return to.
        var name = new StateDataType<string>("Old") { Value = "" };
        name.ValidationError = "invalid";
        string errorSeen = "none";
        // The error is read through the indexer at the moment `Value` changes. This checks that
        // `Revert` clears `ValidationError` before raising `PropertyChanged`. The "none" sentinel
        // separates "no event raised" from "error cleared to null".
        name.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(name.Value)) errorSeen = name[nameof(name.Value)]; };

        name.Revert();

        Assert.Null(errorSeen);
        Assert.Equal("Old", name.Value);
    }

    private sealed class Command : ICommand
    {
        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) { }
    }
}
