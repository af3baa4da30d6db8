using System;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
    /// <summary>
    /// The flash data entity for tracking each .voc file in flash data.
    /// </summary>
    internal class DeviceSpeechImage
    {
        /// <summary>
        /// The id of the voc.
        /// </summary>
        public virtual Guid Id { get; set; }
        /// <summary>
        /// The module/file name of which this voc is linked to (SPD files).
        /// </summary>
        public virtual string ModuleName { get; set; }
        /// <summary>
        /// The language of this voc.
        /// </summary>
        public virtual string Language { get; set; }
        /// <summary>
        /// The version number for this voc file.
        /// </summary>
        public virtual long Version { get; set; }
        /// <summary>
        /// The voc file is stored here as a byte array
        /// </summary>
        public virtual byte[] Image { get; set; }

        /// <summary>
        /// The length of the voc image
        /// </summary>
        public virtual int ImageLength => Image?.Length ?? 0;
        /// <summary>
        /// Create date of this voc.
        /// </summary>
        public virtual DateTime Created { get; set; }
        /// <summary>
        /// Modified date of this voc.
        /// </summary>
        public virtual DateTime Modified { get; set; }
    }
}
