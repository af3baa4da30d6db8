/*
 * A focus request whose Token is set in the constructor to FocusToken.Button, the enum's single
 * value.
 */
using QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest;

namespace QuareVel.ANNA.Application
{
    internal sealed class RunToolFocusRequest : AddFocusRequest<RunToolFocusRequest.FocusToken>
    {
        public enum FocusToken
        {
            Button
        }

        public RunToolFocusRequest()
        {
            Token = FocusToken.Button;
        }
    }
}
