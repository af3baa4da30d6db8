/*
 * Focus-requester view model keyed by RunToolFocusRequest.FocusToken. It exposes a Text string and
 * an IsFinished flag, both read and written through the base class's GetProperty and SetProperty
 * rather than backing fields.
 */
using QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest;

namespace QuareVel.ANNA.Application
{
    internal sealed class RunToolViewModel : FocusRequesterViewModel<RunToolFocusRequest.FocusToken>
    {
        public RunToolViewModel() : base()
        {
        }

        #region ViewModel

        #region Properties

        public string Text
        {
            get => GetProperty(() => Text);
            set => SetProperty(() => Text, value);
        }

        public bool IsFinished
        {
            get => GetProperty(() => IsFinished);
            set => SetProperty(() => IsFinished, value);
        }

        #endregion

        #endregion
    }
}
