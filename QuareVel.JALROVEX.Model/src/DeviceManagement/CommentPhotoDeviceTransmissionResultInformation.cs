/*
 * Pairs a Guid identifier with a transmission result of caller-chosen type TResult.
 */
using System;

namespace QuareVel.JALROVEX.Model.DeviceManagement
{
    public class CommentPhotoDeviceTransmissionResultInformation<TResult>
    {
        #region properties

        public Guid Id { get; set; }

        public TResult TransmissionResult { get; set; }

        #endregion
    }
}
