/*
 * Editable list item with validation errors, change and new-state tracking, and commit or revert.
 */
using System.ComponentModel;

namespace QuareVel.ANNA.UserInterface.ViewModels.Contracts
{
    public interface IListViewItemModel : IDataErrorInfo
    {
        bool IsChanged { get; }
        bool IsNew { get; set; }
        void Commit();
        void Revert();

    }
}
