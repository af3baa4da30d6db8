using System.Runtime.InteropServices;

namespace QuareVel.AudiologyTestManagement.Model.DpoaeDiagnostic
{
    /// <summary>
    /// EEPROM data of the instrument.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DpdiagEepromStruct
    {
        #region Public Fields

        /// <summary>
        /// The version.
        /// </summary>
        public byte version;

        /// <summary>
        /// The mode.
        /// </summary>
        public byte hires_mode;

        /// <summary>
        /// The starting frequancy.
        /// </summary>
        public ushort fstart;

        /// <summary>
        /// The stop frequancy.
        /// </summary>
        public ushort fstop;

        /// <summary>
        /// The delta frequency.
        /// </summary>
        public ushort fdelta;
        
        /// <summary>
        /// the name zero.
        /// </summary>
        public ushort name0;

        /// <summary>
        /// The name one.
        /// </summary>
        public ushort name1;

        /// <summary>
        /// The name two.
        /// </summary>
        public ushort name2;

        /// <summary>
        /// The name three.
        /// </summary>
        public ushort name3;

        /// <summary>
        /// The name four.
        /// </summary>
        public ushort name4;

        /// <summary>
        /// The name five.
        /// </summary>
        public ushort name5;

        /// <summary>
        /// The name six.
        /// </summary>
        public ushort name6;

        /// <summary>
        /// The name seven.
        /// </summary>
        public ushort name7;

        /// <summary>
        /// The name eight.
        /// </summary>
        public ushort name8;

        /// <summary>
        /// The name nine.
        /// </summary>
        public ushort name9;
        
        /// <summary>
        /// The name ten.
        /// </summary>
        public ushort name10;

        /// <summary>
        /// The frequensy flags.
        /// </summary>
        public byte freq_flags;

        /// <summary>
        /// The level flags.
        /// </summary>
        public byte level_flags;

        /// <summary>
        /// The option flags.
        /// </summary>
        public byte option_flags;

        /// <summary>
        /// The frequency per octave.
        /// </summary>
        public byte per_octave;

        /// <summary>
        /// The mode of l1.
        /// </summary>
        public byte l1_mode;

        /// <summary>
        /// The average min max.
        /// </summary>
        public byte avg_minmax;

        /// <summary>
        /// The level of dp min.
        /// </summary>
        public byte dp_min_level;

        /// <summary>
        /// The criteria overall.
        /// </summary>
        public byte overall_crit;

        /// <summary>
        /// The criteria db.
        /// </summary>
        public byte db_crit;

        /// <summary>
        /// The dummy.
        /// </summary>
        public byte dummy;

        /// <summary>
        /// The pressure.
        /// </summary>
        public short pressure;

        /// <summary>
        /// The n recall.
        /// </summary>
        public byte n_recal;

        /// <summary>
        /// The version check.
        /// </summary>
        public byte version_check;

        #endregion
    }
}
