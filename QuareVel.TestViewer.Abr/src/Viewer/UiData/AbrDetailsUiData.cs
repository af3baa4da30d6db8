/*
 * Holds the preformatted text and flags that a view shows for one measurement trace, plus a link
 * back to the UiAbrTrace they describe. Every property except TraceStyleImage uses the same setter
 * shape: it compares the new value with the backing field, returns early if they are equal, and
 * otherwise stores the value and calls the inherited OnPropertyChanged with the property's name.
 * Notifications therefore fire only on a real change, and always after the field already holds the
 * new value, so a listener that reads the property sees the update. Callers may set the properties
 * in any order, because none of them depends on another.
 */
using System.Drawing;
using QuareVel.Infrastructure.Mvvm.Model;

namespace QuareVel.TestViewer.Abr.Viewer.UiData
{
    /// <summary>
    /// Datenstruktur für die Anzeige der Details zu einer Messkurve.
    /// </summary>
    public class AbrDetailsUiData : ObservableEntity
    {
        /// <summary>
        /// Nullable so a details row can carry no trace number at all; null and a number compare
        /// unequal, so switching between them notifies.
        /// </summary>
        private int? _traceNumber;
        private bool _isVisible;
        private UiAbrTrace _source;
        private string _dbValue;
        private string _maskValue;
        private string _electrode1Impedance;
        private string _electrode2Impedance;
        private string _averages;
        private string _residualNoise;
        private string _criterion;
        private string _traceLabel;
        private int _traceStyle;
        private string _jewett1Value;
        private string _jewett3Value;
        private string _jewett5Value;
        private string _jewettSn10Value;
        private string _jewett3ToJewett1Value;
        private string _jewett5ToJewett1Value;
        private string _jewett5ToJewett3Value;

        /// <summary>
        /// Die Aufnahme-Nummer dieser Messkurve (im Test)
        /// </summary>
        public int? TraceNumber
        {
            get { return _traceNumber; }
            set
            {
                // Lifted int? equality: null == null is true and returns early, 3 == 3 returns
                // early, and null == 3 is false and proceeds.
                if (value == _traceNumber)
                {
                    return;
                }
                _traceNumber = value;
                // nameof keeps the notified name in step with the property if it is renamed; the
                // field was assigned first, so handlers read the new value.
                OnPropertyChanged(nameof(TraceNumber));
            }
        }

        /// <summary>
        /// Defaults to false, so a new instance reports hidden, and setting false before anything
        /// else raises no notification.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (value == _isVisible)
                {
                    return;
                }
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public UiAbrTrace Source
        {
            get { return _source; }
            set
            {
                // The static object.Equals handles null on either side: the same reference or both
                // null returns early, exactly one null proceeds, and otherwise the trace's own
                // Equals decides.
                if (Equals(value, _source))
                {
                    return;
                }
                _source = value;
                OnPropertyChanged(nameof(Source));
            }
        }

        public string DbValue
        {
            get { return _dbValue; }
            set
            {
                // String == compares content ordinally, so assigning an equal string from another
                // instance, for example "60" again, raises no notification; null versus any text
                // counts as a change.
                if (value == _dbValue)
                {
                    return;
                }
                _dbValue = value;
                OnPropertyChanged(nameof(DbValue));
            }
        }

        public string MaskValue
        {
            get { return _maskValue; }
            set
            {
                if (value == _maskValue)
                {
                    return;
                }
                _maskValue = value;
                OnPropertyChanged(nameof(MaskValue));
            }
        }

        public string Electrode1Impedance
        {
            get { return _electrode1Impedance; }
            set
            {
                if (value == _electrode1Impedance)
                {
                    return;
                }
                _electrode1Impedance = value;
                OnPropertyChanged(nameof(Electrode1Impedance));
            }
        }

        public string Electrode2Impedance
        {
            get { return _electrode2Impedance; }
            set
            {
                if (value == _electrode2Impedance)
                {
                    return;
                }
                _electrode2Impedance = value;
                OnPropertyChanged(nameof(Electrode2Impedance));
            }
        }

        public string Averages
        {
            get { return _averages; }
            set
            {
                if (value == _averages)
                {
                    return;
                }
                _averages = value;
                OnPropertyChanged(nameof(Averages));
            }
        }

        public string ResidualNoise
        {
            get { return _residualNoise; }
            set
            {
                if (value == _residualNoise)
                {
                    return;
                }
                _residualNoise = value;
                OnPropertyChanged(nameof(ResidualNoise));
            }
        }

        public string Criterion
        {
            get { return _criterion; }
            set
            {
                if (value == _criterion)
                {
                    return;
                }
                _criterion = value;
                OnPropertyChanged(nameof(Criterion));
            }
        }

        public string TraceLabel
        {
            get { return _traceLabel; }
            set
            {
                if (value == _traceLabel)
                {
                    return;
                }
                _traceLabel = value;
                OnPropertyChanged(nameof(TraceLabel));
            }
        }

        public int TraceStyle
        {
            get { return _traceStyle; }
            set
            {
                if (value == _traceStyle)
                {
                    return;
                }
                // Zero is the default, so assigning 0 on a fresh instance returns early above and
                // notifies nothing.
                _traceStyle = value;
                OnPropertyChanged(nameof(TraceStyle));
            }
        }

        /// <summary>
        /// Auto-property with no equality check: any assignment, even of a different bitmap, is
        /// stored without calling OnPropertyChanged, unlike every other property in this class.
        /// </summary>
        public Bitmap TraceStyleImage
        {
            get;
            set;
        }

        /// <summary>
        /// The Jewett properties hold already formatted text; nothing in this class parses,
        /// validates or computes them.
        /// </summary>
        public string Jewett1Value
        {
            get { return _jewett1Value; }
            set
            {
                if (value == _jewett1Value)
                {
                    return;
                }
                _jewett1Value = value;
                OnPropertyChanged(nameof(Jewett1Value));
            }
        }

        public string Jewett3Value
        {
            get { return _jewett3Value; }
            set
            {
                if (value == _jewett3Value)
                {
                    return;
                }
                _jewett3Value = value;
                OnPropertyChanged(nameof(Jewett3Value));
            }
        }

        public string Jewett5Value
        {
            get { return _jewett5Value; }
            set
            {
                if (value == _jewett5Value)
                {
                    return;
                }
                _jewett5Value = value;
                OnPropertyChanged(nameof(Jewett5Value));
            }
        }

        public string JewettSn10Value
        {
            get { return _jewettSn10Value; }
            set
            {
                if (value == _jewettSn10Value)
                {
                    return;
                }
                _jewettSn10Value = value;
                OnPropertyChanged(nameof(JewettSn10Value));
            }
        }
        /// <summary>
        /// The ratio strings are independent fields; setting Jewett1Value or Jewett3Value does not
        /// update this one, so whoever fills the object must set the ratio as well.
        /// </summary>
        public string Jewett3ToJewett1Value
        {
            get { return _jewett3ToJewett1Value; }
            set
            {
                if (value == _jewett3ToJewett1Value)
                {
                    return;
                }
                _jewett3ToJewett1Value = value;
                OnPropertyChanged(nameof(Jewett3ToJewett1Value));
            }
        }
        public string Jewett5ToJewett1Value
        {
            get { return _jewett5ToJewett1Value; }
            set
            {
                if (value == _jewett5ToJewett1Value)
                {
                    return;
                }
                _jewett5ToJewett1Value = value;
                OnPropertyChanged(nameof(Jewett5ToJewett1Value));
            }
        }
        /// <summary>
        /// Like the other two ratio strings, this is not derived from Jewett5Value or Jewett3Value
        /// here, and a caller that changes either of them must refresh it too.
        /// </summary>
        public string Jewett5ToJewett3Value
        {
            get { return _jewett5ToJewett3Value; }
            set
            {
                if (value == _jewett5ToJewett3Value)
                {
                    return;
                }
                _jewett5ToJewett3Value = value;
                OnPropertyChanged(nameof(Jewett5ToJewett3Value));
            }
        }
    }
}
