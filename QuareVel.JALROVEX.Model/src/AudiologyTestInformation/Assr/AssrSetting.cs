/*
 * Holds Assr settings as plain settable values, with no change notification and no data-exchange
 * attributes, so nothing in this class maps it to record columns.
 */
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.JALROVEX.Model.FlashData;
using System;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr
{
    public class AssrSetting
    {
        public byte Version { get; set; }
        public byte CriterionAndRate { get; set; }
        public byte Band { get; set; }
        public ushort FrequencyFlag { get; set; }
        public System.UInt32 LevelFlag { get; set; }
        public int Criterion { get; set; }
        public int MaskLevel { get; set; }
        public ushort Timeout { get; set; }
        public ushort StartLevel { get; set; }
        public ushort MinimumLevel { get; set; }
        public ushort MaximumLevel { get; set; }
        public ushort AdaptiveMode { get; set; }
        public ushort N40Hz4Freqs { get; set; }
        /// <summary>
        /// MinimumNoise is the only nullable member, so it alone can be left unset; every other
        /// numeric member defaults to zero and Name defaults to null.
        /// </summary>
        public System.Nullable<ushort> MinimumNoise { get; set; }
        public ushort Average { get; set; }
        public string Name { get; set; }
    }
}
