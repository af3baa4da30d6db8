/*
 * Holds one Assr measurement point as an observable object for binding. Each backed property
 * setter compares the new value to its field and returns early when they match; otherwise it
 * stores the value and calls OnPropertyChanged with the property name. EarCode and
 * DeviceTestResult are plain auto-properties that notify nothing. The two impedance values also
 * expose read-only kilo-ohm views computed from the same fields.
 */
using QuareVel.UserInterface.Model.Gui;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr
{
    public class AssrPoint : ObservableEntity
    {
        private ushort _frequency;
        private ushort _level;
        private ushort _fmod;
        private ushort _artefact;
        private ushort _impedance0End;
        private ushort _impedance1End;
        private ushort? _signalAmplitude;
        private ushort? _noiseAmplitude;
        private ushort? _finishedAt;
        private ushort? _isAssr40HzWith4Frequencies;
        private byte[] _criticalCurve;

        /// <summary>
        /// Auto-property: assigning it raises no change notification, so bound views are not told
        /// when it changes.
        /// </summary>
        public DeviceEarCode EarCode { get; set; }

        public ushort Frequency
        {
            get { return _frequency; }
            set
            {
                if (value == _frequency) return;
                _frequency = value;
                OnPropertyChanged("Frequency");
            }
        }

        public ushort Level
        {
            get { return _level; }
            set
            {
                if (value == _level) return;
                _level = value;
                OnPropertyChanged("Level");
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
                OnPropertyChanged("Fmod");
            }
        }

        public ushort Artefact
        {
            get { return _artefact; }
            set
            {
                if (value == _artefact) return;
                _artefact = value;
                OnPropertyChanged("Artefact");
            }
        }

        public ushort Impedance0End
        {
            get { return _impedance0End; }
            set
            {
                if (value == _impedance0End) return;
                _impedance0End = value;
                OnPropertyChanged("Impedance0End");
                // The kilo-ohm view has no setter and reads _impedance0End directly, so its
                // notification must be raised here or bindings to it would keep showing the old
                // value.
                OnPropertyChanged("Impedance0EndInKOhm");
            }
        }

        /// <summary>
        /// Divides by 1000d so the division is done in double; for example 4700 gives 4.7, whereas
        /// integer division would give 4.
        /// </summary>
        public double Impedance0EndInKOhm => (_impedance0End / 1000d);

        public ushort Impedance1End
        {
            get { return _impedance1End; }
            set
            {
                if (value == _impedance1End) return;
                _impedance1End = value;
                OnPropertyChanged("Impedance1End");
                // Same pairing as Impedance0End: the derived kilo-ohm view changes whenever this
                // field does.
                OnPropertyChanged("Impedance1EndInKOhm");
            }
        }

        public double Impedance1EndInKOhm => (_impedance1End / 1000d);

        public ushort? SignalAmplitude
        {
            get { return _signalAmplitude; }
            set
            {
                // Nullable comparison: null compared with null counts as equal and raises nothing,
                // while null compared with 0 counts as a change.
                if (value == _signalAmplitude) return;
                _signalAmplitude = value;
                OnPropertyChanged("SignalAmplitude");
            }
        }

        public ushort? NoiseAmplitude
        {
            get { return _noiseAmplitude; }
            set
            {
                if (value == _noiseAmplitude) return;
                _noiseAmplitude = value;
                OnPropertyChanged("NoiseAmplitude");
            }
        }

        public ushort? FinishedAt
        {
            get { return _finishedAt; }
            set
            {
                if (value == _finishedAt) return;
                _finishedAt = value;
                OnPropertyChanged("FinishedAt");
            }
        }

        public ushort? IsAssr40HzWith4Frequencies
        {
            get { return _isAssr40HzWith4Frequencies; }
            set
            {
                if (value == _isAssr40HzWith4Frequencies) return;
                _isAssr40HzWith4Frequencies = value;
                OnPropertyChanged("IsAssr40HzWith4Frequencies");
            }
        }

        public byte[] CriticalCurve
        {
            get { return _criticalCurve; }
            set
            {
                // Equals on arrays compares references, so assigning a new array with identical
                // bytes still notifies, and altering the current array in place and then
                // reassigning it notifies nothing.
                if (Equals(value, _criticalCurve)) return;
                _criticalCurve = value;
                OnPropertyChanged("CriticalCurve");
            }
        }
    }
}
