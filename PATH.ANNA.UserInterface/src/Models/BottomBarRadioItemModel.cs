/*
 * A checkable bottom-bar item tied to a group by name. The group name is set in the constructor
 * and can still be changed afterwards.
 */
using DevExpress.Mvvm;

namespace QuareVel.ANNA.UserInterface.Models
{
    public class BottomBarRadioItemModel : BottomBarCheckableItemModel
    {
        public BottomBarRadioItemModel(string name, string groupName)
            : base(name)
        {
            GroupName = groupName;
        }

        public string GroupName
        {
            get => GetProperty<string>(() => GroupName);
            set => SetProperty<string>(() => GroupName, value);
        }
    }
}
