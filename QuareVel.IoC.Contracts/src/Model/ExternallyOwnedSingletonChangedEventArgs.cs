/*
 * Event data carrying the replacement object when an externally owned singleton changes.
 */
using System;

namespace QuareVel.IoC.Contracts.Model
{
    public class ExternallyOwnedSingletonChangedEventArgs : EventArgs
    {
        public object NewInstance { get; set; }
    }
}
