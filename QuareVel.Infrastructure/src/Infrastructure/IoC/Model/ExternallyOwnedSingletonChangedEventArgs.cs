/*
 * Event data carrying a single settable object, NewInstance.
 */
using System;

namespace QuareVel.Infrastructure.IoC.Model
{
    public class ExternallyOwnedSingletonChangedEventArgs : EventArgs
    {
        public object NewInstance { get; set; }
    }
}
