/*
 * Builds the ribbon's buttons in code and binds each button's command, visibility and label back
 * to properties on the ribbon itself. Hosts supply two permission flags, the customization flag,
 * the master-list flags and four commands. The read-only computed properties derive button state
 * from those flags. The shared static change callback raises PropertyChanged for each computed
 * property a flag feeds, and that is how the bindings to them refresh. OnInitialized adds the two
 * groups once, creating a default page first if none exists, and OnRender hides the whole ribbon
 * when no bar item is visible.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Ribbon;

using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.UserInterface.Wpf.Common.Converters;

namespace QuareVel.ANNA.UserInterface.Controls;

public sealed class AnnaSettingsRibbonControl : RibbonControl, INotifyPropertyChanged
{
    /// <summary>
    /// Defaults to true, so the save and cancel buttons show until a host sets it false. A change
    /// goes through PropertyChangedCallback, which re-raises the computed properties that read it.
    /// </summary>
    private static readonly DependencyProperty UserHasSavePermissionProperty = DependencyProperty.Register(
            nameof(UserHasSavePermission),
            typeof(bool),
            typeof(AnnaSettingsRibbonControl),
            new PropertyMetadata(true, PropertyChangedCallback));

    /// <summary>
    /// Defaults to true. It feeds the visibility of every button and of the master-list checkbox,
    /// so the callback raises four computed properties when it changes.
    /// </summary>
    private static readonly DependencyProperty UserHasLayoutCustomizationPermissionProperty = DependencyProperty.Register(
            nameof(UserHasLayoutCustomizationPermission),
            typeof(bool),
            typeof(AnnaSettingsRibbonControl),
            new PropertyMetadata(true, PropertyChangedCallback));

    /// <summary>
    /// Binds two-way by default, so a host binding sees the value set from either side. Its value
    /// also drives the customization group's visibility directly and the wording of the save and
    /// cancel labels.
    /// </summary>
    private static readonly DependencyProperty IsLayoutCustomizationProperty = DependencyProperty.Register(
            nameof(IsLayoutCustomization),
            typeof(bool),
            typeof(AnnaSettingsRibbonControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PropertyChangedCallback));

    /// <summary>
    /// The shared callback has no branch for this property, so changing it raises no
    /// PropertyChanged. The checkbox binds to the dependency property itself and is refreshed by
    /// the property system instead.
    /// </summary>
    private static readonly DependencyProperty SaveMasterListLayoutProperty = DependencyProperty.Register(
            nameof(SaveMasterListLayout),
            typeof(bool),
            typeof(AnnaSettingsRibbonControl),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PropertyChangedCallback));

    /// <summary>
    /// When this turns false, the callback also forces SaveMasterListLayout to false. That way a
    /// hidden checkbox cannot leave the flag set.
    /// </summary>
    private static readonly DependencyProperty ShowSaveMasterListLayoutProperty = DependencyProperty.Register(
            nameof(ShowSaveMasterListLayout),
            typeof(bool),
            typeof(AnnaSettingsRibbonControl),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, PropertyChangedCallback));

    /// <summary>
    /// The command properties have no callback. The buttons bind to them by path on this control,
    /// so a command assigned after initialization still reaches its button.
    /// </summary>
    private static readonly DependencyProperty SaveChangesCommandProperty = DependencyProperty.Register(
        nameof(SaveChangesCommand),
        typeof(ICommand),
        typeof(AnnaSettingsRibbonControl));

    private static readonly DependencyProperty CancelChangesCommandProperty = DependencyProperty.Register(
        nameof(CancelChangesCommand),
        typeof(ICommand),
        typeof(AnnaSettingsRibbonControl));

    private static readonly DependencyProperty StartLayoutCustomizationCommandProperty = DependencyProperty.Register(
        nameof(StartLayoutCustomizationCommand),
        typeof(ICommand),
        typeof(AnnaSettingsRibbonControl));

    private static readonly DependencyProperty ResetLayoutCustomizationCommandProperty = DependencyProperty.Register(
        nameof(ResetLayoutCustomizationCommand),
        typeof(ICommand),
        typeof(AnnaSettingsRibbonControl));

    /// <summary>
    /// Shown if either permission is held. For example, with save permission false and layout
    /// permission true, the button is still visible.
    /// </summary>
    public bool IsSaveButtonVisible => UserHasSavePermission || UserHasLayoutCustomizationPermission;

    public bool IsCancelButtonVisible => IsSaveButtonVisible;

    public bool IsLayoutCustomizationButtonVisible => UserHasLayoutCustomizationPermission;

    /// <summary>
    /// True selects the customization wording. With save permission true it follows
    /// IsLayoutCustomization; without save permission it is always true.
    /// </summary>
    public bool IsSaveButtonContentCustomizationText => !UserHasSavePermission || IsLayoutCustomization;

    public bool IsCancelButtonContentCustomizationText => IsSaveButtonContentCustomizationText;

    /// <summary>
    /// Requires both the host's ShowSaveMasterListLayout and the layout-customization permission.
    /// </summary>
    public bool IsSaveMasterListLayoutBarItemVisible => ShowSaveMasterListLayout && IsLayoutCustomizationButtonVisible;

    public bool UserHasSavePermission
    {
        // The getter is private, so only the computed properties read it. The nullable cast with
        // the false fallback only matters if the stored value is null.
        private get => (bool?)GetValue(UserHasSavePermissionProperty) ?? false;
        set => SetValue(UserHasSavePermissionProperty, value);
    }

    public bool UserHasLayoutCustomizationPermission
    {
        private get => (bool?)GetValue(UserHasLayoutCustomizationPermissionProperty) ?? false;
        set => SetValue(UserHasLayoutCustomizationPermissionProperty, value);
    }

    public bool IsLayoutCustomization
    {
        get => (bool?)GetValue(IsLayoutCustomizationProperty) ?? false;
        set => SetValue(IsLayoutCustomizationProperty, value);
    }

    public bool SaveMasterListLayout
    {
        get => (bool?)GetValue(SaveMasterListLayoutProperty) ?? false;
        set => SetValue(SaveMasterListLayoutProperty, value);
    }

    public bool ShowSaveMasterListLayout
    {
        get => (bool?)GetValue(ShowSaveMasterListLayoutProperty) ?? false;
        set => SetValue(ShowSaveMasterListLayoutProperty, value);
    }

    public ICommand SaveChangesCommand
    {
        get => (ICommand)GetValue(SaveChangesCommandProperty);
        set => SetValue(SaveChangesCommandProperty, value);
    }

    public ICommand CancelChangesCommand
    {
        get => (ICommand)GetValue(CancelChangesCommandProperty);
        set => SetValue(CancelChangesCommandProperty, value);
    }

    public ICommand StartLayoutCustomizationCommand
    {
        get => (ICommand)GetValue(StartLayoutCustomizationCommandProperty);
        set => SetValue(StartLayoutCustomizationCommandProperty, value);
    }

    public ICommand ResetLayoutCustomizationCommand
    {
        get => (ICommand)GetValue(ResetLayoutCustomizationCommandProperty);
        set => SetValue(ResetLayoutCustomizationCommandProperty, value);
    }

    /// <summary>
    /// Runs on each render pass, after the base has drawn.
    /// </summary>
    protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
    {
        base.OnRender(drawingContext);

        // Any over an empty sequence is false, so a ribbon with pages but no items at all is also
        // hidden. Items that are not BarItem become null and count as invisible. If
        // DefaultCategory or Pages is null, the chain yields null, which is not equal to false, so
        // the ribbon stays Visible. Hidden keeps the ribbon's layout space; Collapsed would not.
        Visibility = DefaultCategory?.Pages?.SelectMany(p => p?.Groups?.SelectMany(g => g?.Items?.Select(i => i as BarItem)))?.Any(i => i?.IsVisible ?? false) == false
            ? Visibility.Hidden
            : Visibility.Visible;
    }

    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);

        // Items declared in markup go on the first page of the default category. A page and
        // category are created only when none exist.
        RibbonPage? firstPage = DefaultCategory?.Pages?.FirstOrDefault();
        if (firstPage is null)
        {
            firstPage = new RibbonPage();

            RibbonDefaultPageCategory defaultCategory = new RibbonDefaultPageCategory();
            defaultCategory.Pages?.Add(firstPage);

            // The new category must be added to Items, or the groups inserted below would never be
            // displayed.
            Items?.Add(defaultCategory);
        }

        // Changes
        BitmapToBitmapImageConverter converter = new BitmapToBitmapImageConverter();
        // HideWhenEmpty lets the group disappear when none of its buttons is visible.
        RibbonPageGroup changesPageGroup = new RibbonPageGroup
        {
            Caption = StringResources.Settings_Changes_RibbonPageGroup_Caption,
            ShowCaptionButton = false,
            HideWhenEmpty = true,
        };

        // Save Button
        BarButtonItem saveChangesButton = new BarButtonItem();
        // The converter maps true to the customization text and false to the data text. It is fed
        // by IsSaveButtonContentCustomizationText.
        BoolToStringConverter labelConverter = new BoolToStringConverter
        {
            TrueString = StringResources.Settings_SaveCustomization_Button_Content,
            FalseString = StringResources.Settings_SaveData_Button_Content,
        };

        if (BarItem.GlyphProperty is not null)
        {
            // This binding has no path, so the icon resource object itself is passed through the
            // shared bitmap converter once. OneTime means later changes to the resource are not
            // picked up.
            saveChangesButton.SetBinding(
                BarItem.GlyphProperty,
                new Binding
                {
                    Source = IconResources.Save,
                    Converter = converter,
                    Mode = BindingMode.OneTime,
                });
        }

        if (BarItem.CommandProperty is not null)
        {
            // Source is this control rather than the DataContext. The path therefore resolves
            // against the ribbon's own SaveChangesCommand and not a view model.
            saveChangesButton.SetBinding(
                BarItem.CommandProperty,
                new Binding(nameof(SaveChangesCommand))
                {
                    Source = this,
                });
        }

        if (BarItem.IsVisibleProperty is not null)
        {
            // IsSaveButtonVisible is a plain computed property. This binding only refreshes
            // because PropertyChangedCallback raises PropertyChanged for it.
            saveChangesButton.SetBinding(
                BarItem.IsVisibleProperty,
                new Binding(nameof(IsSaveButtonVisible))
                {
                    Source = this,
                });
        }

        if (BarItem.ContentProperty is not null)
        {
            saveChangesButton.SetBinding(
            BarItem.ContentProperty,
            new Binding(nameof(IsSaveButtonContentCustomizationText))
            {
                Converter = labelConverter,
                Source = this,
            });
        }

        // Ctrl+S is assigned here, and ShowKeyGesture lets the ribbon display it next to the
        // button.
        saveChangesButton.KeyGesture = new KeyGesture(Key.S, ModifierKeys.Control);
        saveChangesButton.ShowKeyGesture = true;
        changesPageGroup.Items?.Add(saveChangesButton);

        // Cancel Button
        BarButtonItem cancelChangesButton = new BarButtonItem();
        // A new converter instance is assigned here instead of reusing the save button's. The save
        // button's content binding still holds the first instance with the save texts.
        labelConverter = new BoolToStringConverter
        {
            TrueString = StringResources.Settings_CancelCustomization_Button_Content,
            FalseString = StringResources.Settings_CancelData_Button_Content,
        };

        if (BarItem.GlyphProperty is not null)
        {
            cancelChangesButton.SetBinding(
                BarItem.GlyphProperty,
                new Binding
                {
                    Source = IconResources.Status_Failed,
                    Converter = converter,
                    Mode = BindingMode.OneTime,
                });
        }

        if (BarItem.CommandProperty is not null)
        {
            cancelChangesButton.SetBinding(
                BarItem.CommandProperty,
                new Binding(nameof(CancelChangesCommand))
                {
                    Source = this,
                });
        }

        if (BarItem.IsVisibleProperty is not null)
        {
            cancelChangesButton.SetBinding(
                BarItem.IsVisibleProperty,
                new Binding(nameof(IsCancelButtonVisible))
                {
                    Source = this,
                });
        }

        if (BarItem.ContentProperty is not null)
        {
            cancelChangesButton.SetBinding(
            BarItem.ContentProperty,
            new Binding(nameof(IsCancelButtonContentCustomizationText))
            {
                Converter = labelConverter,
                Source = this,
            });
        }

        cancelChangesButton.ShowKeyGesture = true;
        changesPageGroup.Items?.Add(cancelChangesButton);

        // Layout Customization Button
        BarButtonItem customizeLayoutButton = new BarButtonItem
        {
            Content = StringResources.Settings_CustomizeLayout_Button_Content,
        };

        // The content is a fixed string. Only the glyph, command and visibility are bound.
        if (BarItem.GlyphProperty is not null)
        {
            customizeLayoutButton.SetBinding(
                BarItem.GlyphProperty,
                new Binding
                {
                    Source = IconResources.Radio1,
                    Converter = converter,
                    Mode = BindingMode.OneTime,
                });
        }

        if (BarItem.CommandProperty is not null)
        {
            customizeLayoutButton.SetBinding(
                BarItem.CommandProperty,
                new Binding(nameof(StartLayoutCustomizationCommand))
                {
                    Source = this,
                });
        }

        if (BarItem.IsVisibleProperty is not null)
        {
            customizeLayoutButton.SetBinding(
                BarItem.IsVisibleProperty,
                new Binding(nameof(IsLayoutCustomizationButtonVisible))
                {
                    Source = this,
                });
        }

        customizeLayoutButton.ShowKeyGesture = true;
        changesPageGroup.Items?.Add(customizeLayoutButton);

        // Layout Customization
        RibbonPageGroup customizationPageGroup = new RibbonPageGroup
        {
            Caption = StringResources.Settings_Customization_RibbonPageGroup_Caption,
            ShowCaptionButton = false,
            HideWhenEmpty = true,
        };

        // The whole customization group is shown only while IsLayoutCustomization is true. This
        // binds to a dependency property, so it updates without PropertyChanged.
        if (RibbonPageGroup.IsVisibleProperty is not null)
        {
            customizationPageGroup.SetBinding(
                RibbonPageGroup.IsVisibleProperty,
                new Binding(nameof(IsLayoutCustomization))
                {
                    Source = this,
                });
        }

        // Reset Layout
        BarButtonItem resetLayoutButton = new BarButtonItem
        {
            Content = StringResources.Settings_ResetLayout_Button_Content,
        };

        if (BarItem.GlyphProperty is not null)
        {
            resetLayoutButton.SetBinding(
                BarItem.GlyphProperty,
                new Binding
                {
                    Source = IconResources.Reset_Settings_32,
                    Converter = converter,
                    Mode = BindingMode.OneTime,
                });
        }

        if (BarItem.CommandProperty is not null)
        {
            resetLayoutButton.SetBinding(
                BarItem.CommandProperty,
                new Binding(nameof(ResetLayoutCustomizationCommand))
                {
                    Source = this,
                });
        }

        if (BarItem.IsVisibleProperty is not null)
        {
            // The reset button shares the customize button's permission-based visibility. It is
            // additionally hidden whenever its group is hidden outside customization mode.
            resetLayoutButton.SetBinding(
                BarItem.IsVisibleProperty,
                new Binding(nameof(IsLayoutCustomizationButtonVisible))
                {
                    Source = this,
                });
        }

        resetLayoutButton.ShowKeyGesture = true;
        customizationPageGroup.Items?.Add(resetLayoutButton);

        // Save Master List Layout CheckBox
        BarEditItem toggleSaveMasterListLayoutcheckBox = new BarEditItem
        {
            EditSettings = new CheckEditSettings
            {
                Content = StringResources.Settings_SaveMasterListLayout_Check_Content,
            },
        };

        if (BarEditItem.EditValueProperty is not null)
        {
            // The checked state is tied to SaveMasterListLayout on this control. Its visibility
            // comes from IsSaveMasterListLayoutBarItemVisible.
            toggleSaveMasterListLayoutcheckBox.SetBinding(
                BarEditItem.EditValueProperty,
                new Binding(nameof(SaveMasterListLayout))
                {
                    Source = this,
                });
        }

        if (BarItem.IsVisibleProperty is not null)
        {
            toggleSaveMasterListLayoutcheckBox.SetBinding(
                BarItem.IsVisibleProperty,
                new Binding(nameof(IsSaveMasterListLayoutBarItemVisible))
                {
                    Source = this,
                });
        }

        customizationPageGroup.Items?.Add(toggleSaveMasterListLayoutcheckBox);

        // Overall
        firstPage.Groups?.Insert(firstPage.Groups.Count, changesPageGroup);
        // Inserting at Count appends both groups after any groups already on the page, so groups
        // declared in markup keep their positions.
        firstPage.Groups?.Insert(firstPage.Groups.Count, customizationPageGroup);

        // On each Loaded the checkbox value is reset to match ShowSaveMasterListLayout. It starts
        // checked when the checkbox is shown and unchecked when hidden, overwriting any value set
        // before loading.
        Loaded += (_, _) => { SaveMasterListLayout = ShowSaveMasterListLayout; };
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Every caller in this class passes an explicit property name, so the CallerMemberName default
    /// is not relied on.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// A single callback serves all five flag properties. It translates a change of a stored flag
    /// into notifications for the computed properties derived from it.
    /// </summary>
    private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The callback is registered on this type's properties. The guard just lets it return
        // quietly if the object is not this control.
        if (d is not AnnaSettingsRibbonControl ribbonControl)
        {
            return;
        }

        // Save permission affects the visibility of both buttons and the choice of their labels.
        if (e.Property == UserHasSavePermissionProperty)
        {
            ribbonControl.OnPropertyChanged(nameof(IsSaveButtonVisible));
            ribbonControl.OnPropertyChanged(nameof(IsCancelButtonVisible));
            ribbonControl.OnPropertyChanged(nameof(IsSaveButtonContentCustomizationText));
            ribbonControl.OnPropertyChanged(nameof(IsCancelButtonContentCustomizationText));
        }
        else if (e.Property == UserHasLayoutCustomizationPermissionProperty)
        {
            // Layout permission affects the visibility of save, cancel, customize and reset, and
            // of the master-list checkbox.
            ribbonControl.OnPropertyChanged(nameof(IsSaveButtonVisible));
            ribbonControl.OnPropertyChanged(nameof(IsCancelButtonVisible));
            ribbonControl.OnPropertyChanged(nameof(IsLayoutCustomizationButtonVisible));
            ribbonControl.OnPropertyChanged(nameof(IsSaveMasterListLayoutBarItemVisible));
        }
        else if (e.Property == IsLayoutCustomizationProperty)
        {
            // Entering or leaving customization mode only switches the save and cancel labels. The
            // group's own visibility binds to the dependency property directly.
            ribbonControl.OnPropertyChanged(nameof(IsSaveButtonContentCustomizationText));
            ribbonControl.OnPropertyChanged(nameof(IsCancelButtonContentCustomizationText));
        }
        else if (e.Property == ShowSaveMasterListLayoutProperty)
        {
            ribbonControl.OnPropertyChanged(nameof(IsSaveMasterListLayoutBarItemVisible));
            // A new value of false or null clears SaveMasterListLayout. For example, setting
            // ShowSaveMasterListLayout to false while the checkbox is checked both hides it and
            // unchecks it.
            if ((bool?)e.NewValue != true)
            {
                ribbonControl.SaveMasterListLayout = false;
            }
        }
    }
}
