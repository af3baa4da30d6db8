/*
 * Models one ASSR measurement point as an observable entity for binding. Most setters compare the
 * new value with the backing field and raise a change notification only when it differs. The
 * impedance setters also announce a derived kilo-ohm property that has no backing field of its
 * own. EarCode and DeviceTestResult are plain auto-properties and raise no notifications.
 */
using System.Diagnostics;

using QuareVel.Infrastructure.Mvvm.Model;

namespace QuareVel.AudiologyTestManagement.Model.Assr
{
    /// <summary>
    /// The debugger shows each point as ear, level, frequency and result instead of the type name.
    /// </summary>
    [DebuggerDisplay("{EarCode} - {Level} dB - {Frequency} Hz - {DeviceTestResult}")]
    public class AssrPoint : ObservableEntity
    {
        #region Fields

        private ushort _frequency;
        private ushort _level;
        private ushort _fmod;
        private ushort _artefact;
        private ushort _impedance0End;
        private ushort _impedance1End;
        /// <summary>
        /// These nullable fields let a point hold no value, which the lifted == in the setters
        /// treats as different from 0, so null to 0 counts as a change.
        /// </summary>
        private ushort? _signalAmplitude;
        private ushort? _noiseAmplitude;
        private ushort? _finishedAt;
        private ushort? _isAssr40HzWith4Frequencies;
        private byte[] _criticalCurve;

        #endregion
        #region Properties

        /// <summary>
        /// Auto-property: assigning it raises no PropertyChanged, so bound views do not refresh
        /// when it changes.
        /// </summary>
        public DeviceEarCode EarCode { get; set; }

        public ushort Frequency
        {
            get { return _frequency; }
            set
            {
                // The equality guard means assigning the current value raises nothing, which keeps
                // repeated assignments from re-triggering bindings.
                if (value == _frequency) return;
                _frequency = value;
                OnPropertyChanged();
            }
        }

        public ushort Level
        {
            get { return _level; }
            set
            {
                if (value == _level) return;
                _level = value;
                OnPropertyChanged();
            }
        }

        public AssrPointResult DeviceTestResult { get; set; }

        public ushort Fmod
        {
            get { return _fmod; }
            set
            {
                if (value == _fmod) return;
                _fmod = value;
                OnPropertyChanged();
            }
        }

        public ushort Artefact
        {
            get { return _artefact; }
            set
            {
                if (value == _artefact) return;
                _artefact = value;
                OnPropertyChanged();
            }
        }

        public ushort Impedance0End
        {
            get { return _impedance0End; }
            set
            {
                if (value == _impedance0End) return;
                _impedance0End = value;
                OnPropertyChanged();
                // Impedance0EndInKOhm is computed from this field, so without this second
                // notification a view bound to it would keep showing the old value.
                OnPropertyChanged("Impedance0EndInKOhm");
            }
        }

        /// <summary>
        /// Converts ohms to kilo-ohms in double arithmetic, for example 4700 gives 4.7. The empty
        /// setter discards anything assigned, so the value always follows Impedance0End.
        /// </summary>
        public double Impedance0EndInKOhm
        {
            get { return _impedance0End / 1000d; }
            set { }
        }

        public ushort Impedance1End
        {
            get { return _impedance1End; }
            set
            {
                if (value == _impedance1End) return;
                _impedance1End = value;
                OnPropertyChanged();
                OnPropertyChanged("Impedance1EndInKOhm");
            }
        }

        /// <summary>
        /// Same conversion for the second impedance, for example 12500 gives 12.5. Its setter also
        /// ignores assignments.
        /// </summary>
        public double Impedance1EndInKOhm
        {
            get { return _impedance1End / 1000d; }
            set { }
        }

        public ushort? SignalAmplitude
        {
            get { return _signalAmplitude; }
            set
            {
                // Lifted comparison on ushort?: null equals null, but null and 0 differ, so moving
                // from null to 0 notifies.
                if (value == _signalAmplitude) return;
                _signalAmplitude = value;
                OnPropertyChanged();
            }
        }

        public ushort? NoiseAmplitude
        {
            get { return _noiseAmplitude; }
            set
            {
                if (value == _noiseAmplitude) return;
                _noiseAmplitude = value;
                OnPropertyChanged();
            }
        }

        public ushort? FinishedAt
        {
            get { return _finishedAt; }
            set
            {
                if (value == _finishedAt) return;
                _finishedAt = value;
                OnPropertyChanged();
            }
        }

        public ushort? IsAssr40HzWith4Frequencies
        {
            get { return _isAssr40HzWith4Frequencies; }
            set
            {
                if (value == _isAssr40HzWith4Frequencies) return;
                _isAssr40HzWith4Frequencies = value;
                OnPropertyChanged();
            }
        }

        public byte[] CriticalCurve
        {
            get { return _criticalCurve; }
            set
            {
                // Static object.Equals on arrays compares references. Mutating the same array in
                // place and reassigning it raises nothing, while a new array with identical bytes
                // does notify.
                if (Equals(value, _criticalCurve)) return;
                _criticalCurve = value;
                OnPropertyChanged();
            }
        }

        #endregion
    }
}
