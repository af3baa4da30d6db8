/*
 * Item models for a hamburger menu. An abstract base carries the id and notifying placement,
 * close-on-click, enabled and tooltip properties. A separator adds nothing to it, a command item
 * adds a bindable command and parameter, and a glyph item adds an image on top of the command.
 * Each derived constructor passes its name through to the base, which uses it as the Id.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public abstract class ItemModelBase : BindableBase, IHamburgerMenuBottomBarItemViewModel, IHamburgerMenuItemViewModel
    {
        /// <summary>
        /// Plain auto-property set from the constructor's name; changing it later raises no
        /// PropertyChanged.
        /// </summary>
        public string Id { get; set; }

        public bool IsAlternatePlacementItem
        {
            get => GetProperty(() => IsAlternatePlacementItem);
            set => SetProperty(() => IsAlternatePlacementItem, value);
        }

        public bool CloseMenuOnClick
        {
            get => GetProperty(() => CloseMenuOnClick);
            set => SetProperty(() => CloseMenuOnClick, value);
        }

        public bool IsEnabled
        {
            get => GetProperty(() => IsEnabled);
            set => SetProperty(() => IsEnabled, value);
        }

        public string Tooltip
        {
            get => GetProperty(() => Tooltip);
            set => SetProperty(() => Tooltip, value);
        }

        protected ItemModelBase(string name)
        {
            Id = name;
            // Items start enabled; callers must set IsEnabled to false explicitly to disable one.
            IsEnabled = true;
        }
    }

    public class SeparatorItem : ItemModelBase
    {
        public SeparatorItem(string name) : base(name)
        {
        }
    }

    public class CommandItemModel : ItemModelBase
    {
        public ICommand Command
        {
            get => GetProperty(() => Command);
            set => SetProperty(() => Command, value);
        }
    
        public object CommandParameter
        {
            get => GetProperty(() => CommandParameter);
            set => SetProperty(() => CommandParameter, value);
        }

        public CommandItemModel(string name) : base(name)
        {
        }
    }

    public class GlyphItemModel : CommandItemModel
    {
        public ImageSource Glyph
        {
            get => GetProperty(() => Glyph);
            set => SetProperty(() => Glyph, value);
        }

        public GlyphItemModel(string name) : base(name)
        {
        }
    }
}
