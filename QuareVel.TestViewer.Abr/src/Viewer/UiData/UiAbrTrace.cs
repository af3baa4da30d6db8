using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.Infrastructure.Mvvm.Model;
using Series = System.Windows.Forms.DataVisualization.Charting.Series;

namespace QuareVel.TestViewer.Abr.Viewer.UiData
{
    /// <summary>
    /// Repräsentiert eine ABR-Messkurve für die Darstellung in der UI.
    /// </summary>
    [DebuggerDisplay("Trace {TraceNumber} / Seq. {TestSequenceNumber} / {StimulusLevel} dB")]
    public class UiAbrTrace : ObservableEntity
    {
        #region Felder

        /// <summary>
        /// Liniendiagram für die Umsetzung der ABR-Messkurve in ein grafisches Diagramm.
        /// </summary>
        private Series _abrTraceSeries;

        /// <summary>
        /// These are public fields, not properties, so writing them raises no PropertyChanged.
        /// </summary>
        public int? EcochgSpMarkerAmplitude;

        public int? EcochgApMarkerAmplitude;

        #endregion

        #region Properties

        /// <summary>
        /// Nummer der ABR-Messkurve innerhalb der einzelnen Messungen im Test.
        /// </summary>
        public int TraceNumber { get; set; }

        /// <summary>
        /// Fortlaufende Nummer der ABR-Testsequenz.
        /// </summary>
        public int TestSequenceNumber { get; set; }

        /// <summary>
        /// Position der Messkurve auf der y-Achse gespeichert.
        /// </summary>
        public double? YPositionSaved { get; set; }

        /// <summary>
        /// Position der Messkurve auf der y-Achse temporär.
        /// </summary>
        public double? YPositionTemporary { get; set; }

        /// <summary>
        /// Berechnete Position der Messkurve auf der y-Achse.
        /// </summary>
        public double? YPositionAutomaticCalculation { get; set; }

        /// <summary>
        /// Messkurvenhöhe
        /// </summary>
        public int TraceHeight { get; set; }

        /// <summary>
        /// Gibt an, ob die Messkurve sichtbar ist.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Stimuluspegel
        /// </summary>
        public int StimulusLevel { get; set; }

        /// <summary>
        /// Messrohdaten
        /// </summary>
        public sbyte[] AbrTraceRawData { get; set; }

        /// <summary>
        /// Jewettindizes der Messung.
        /// </summary>
        public int[] JewettMarkerIndices { get; set; }

        /// <summary>
        /// Liniendiagram für die Umsetzung der ABR-Messkurve in ein grafisches Diagramm.
        /// </summary>
        public Series AbrTraceSeries
        {
            // A setter that runs can raise PropertyChanged even when the value is unchanged.
            get { return _abrTraceSeries; }
            set
            {
                // When the current series is null, the ?. gives null and GetValueOrDefault turns
                // it into false. The assignment and the notification then always run, even when
                // null is set again.
                if ((_abrTraceSeries?.Equals(value)).GetValueOrDefault(false))
                {
                    return;
                }
                _abrTraceSeries = value;
                OnPropertyChanged("AbrTraceSeries");
            }
        }

        /// <summary>
        /// Jewettmarker der Messkurve
        /// </summary>
        public int[] AbrTraceJewetts { get; set; }

        /// <summary>
        /// Gibt an, ob der jeweilige Jewettmarker gültig ist.
        /// </summary>
        public JewettMarkerState[] AbrTraceJewettValidFlags { get; set; }

        /// <summary>
        /// Modus der Jewettmarker
        /// </summary>
        public JewettMarkerMode MarkerMode { get; set; }

        /// <summary>
        /// Liniendiagram für die Umsetzung des Normflächenverlaufs der ABR-Messkurve in
        /// ein grafisches Diagramm.
        /// </summary>
        public Dictionary<int, Series> NormAreaSeries { get; set; }

        /// <summary>
        /// Gibt an, ob die Normfläche für Welle 1 angezeigt wird.
        /// </summary>
        public bool NormArea1Visible { get; set; }

        /// <summary>
        /// Gibt an, ob die Normfläche für Welle 3 angezeigt wird.
        /// </summary>
        public bool NormArea3Visible { get; set; }

        /// <summary>
        /// Gibt an, ob die Normfläche für Welle 5 angezeigt wird.
        /// </summary>
        public bool NormArea5Visible { get; set; }

        /// <summary>
        /// Achsenbeschriftung der ABR-Messkurve in einem grafischen Diagramm.
        /// </summary>
        public CustomLabel CustomLabel { get; set; }

        /// <summary>
        /// Skalierungsfaktor der Messkurve
        /// </summary>
        public float UsedScalingFactor { get; set; }

        /// <summary>
        /// Wichtung der Messkurve (welchen Anteil hat die Messkurve an der Gesamtwichtung
        /// der Messung?)
        /// </summary>
        public float? WeightFactor { get; set; }

        /// <summary>
        /// Testid
        /// </summary>
        public Guid TestId { get; set; }

        /// <summary>
        /// Startpunkt der Darstellung der Messkurve.
        /// </summary>
        public int PlotStart { get; set; }

        /// <summary>
        /// Liniendiagram-Elementbeschreibung
        /// </summary>
        public string TraceLabel { get; set; }

        /// <summary>
        /// Textfeld für die Elementbeschreibung
        /// </summary>
        public TextAnnotation LabelAnnotation { get; set; }

        /// <summary>
        /// Liniendiagram-Elementstil
        /// </summary>
        public int TraceStyle { get; set; }

        #endregion

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="UiAbrTrace"/> Klasse.
        /// </summary>
        public UiAbrTrace()
        {
            // Because the backing field starts as null, this assignment still goes through the
            // setter and raises PropertyChanged. That happens while the object is being built,
            // before anything could have subscribed.
            AbrTraceSeries = null;
            // The dictionary starts empty so callers can add norm-area series without a null
            // check. Nothing in this class enforces what the int keys are.
            NormAreaSeries = new Dictionary<int, Series>();
            NormArea1Visible = false;
            NormArea3Visible = false;
            NormArea5Visible = false;
            // A factor of 1 leaves the samples unscaled and gives the curve full weight until a
            // real value is set.
            UsedScalingFactor = 1.0f;
            WeightFactor = 1.0f;
        }

        #region Storage for single properties

        /// <summary>
        /// Gibt an, ob die Normfläche angezeigt wird.
        /// </summary>
        /// <param name="abrWaveNumber">Wellennummer (1, 3 oder 5)</param>
        public bool IsNormAreaVisible(int abrWaveNumber)
        {
            // Only waves 1, 3 and 5 have a norm area. Any other number reads as not visible, and
            // no exception is thrown.
            switch (abrWaveNumber)
            {
                case 1:
                    return NormArea1Visible;

                case 3:
                    return NormArea3Visible;

                case 5:
                    return NormArea5Visible;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Setzt die Sichtbarkeit der Normfläche.
        /// </summary>
        /// <param name="abrWaveNumber">Wellennummer (1, 3 oder 5)</param>
        /// <param name="isVisible">Property-Wert</param>
        public void SetNormAreaVisible(int abrWaveNumber, bool isVisible)
        {
            // Wave numbers other than 1, 3 or 5 are silently ignored, so a wrong number leaves
            // every flag as it was.
            switch (abrWaveNumber)
            {
                case 1:
                    NormArea1Visible = isVisible;
                    break;

                case 3:
                    NormArea3Visible = isVisible;
                    break;

                case 5:
                    NormArea5Visible = isVisible;
                    break;
            }
        }
        #endregion

    }
}
