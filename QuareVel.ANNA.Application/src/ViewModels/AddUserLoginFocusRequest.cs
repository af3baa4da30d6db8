/*
 * A focus request whose token starts on the login name field; its enum names the two focusable
 * login fields.
 */
using QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest;

namespace QuareVel.ANNA.Application.ViewModels
{
    class AddUserLoginFocusRequest : AddFocusRequest<AddUserLoginFocusRequest.FocusToken>
    {
        public enum FocusToken
        {
            LoginName = 0,
            Password
        }

        public AddUserLoginFocusRequest()
        {
            Token = FocusToken.LoginName;
        }
    }
}
