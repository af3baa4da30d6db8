using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace QuareVel.UserInterface.WindowsForms.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        ///     Executes the specified action in the correct execution context if required.
        /// </summary>
        /// <param name="obj">The object on which to make the call.</param>
        /// <param name="action">The delegate to a method that takes no parameters.</param>
        [DebuggerStepThrough]
        public static void InvokeIfRequired(this ISynchronizeInvoke obj, MethodInvoker action)
        {
            // A null target runs the action on the calling thread.
            if (obj != null && obj.InvokeRequired)
            {
                // Invoke blocks until the action has run on the owning thread, so calling this
                // from that thread while it waits can deadlock.
                if (action != null) obj.Invoke(action, Array.Empty<object>());

                return;
            }

            // Reached on the owning thread or when no target is given; a null action does nothing.
            if (action != null) action();
        }
    }
}
