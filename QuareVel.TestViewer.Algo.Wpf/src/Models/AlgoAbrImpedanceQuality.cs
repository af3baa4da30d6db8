/*
 * Three impedance quality levels, from best to worst, picked by the converter.
 */
namespace QuareVel.TestViewer.Algo.Wpf.Models;

public enum AlgoAbrImpedanceQuality
{
    Good,
    Concern,
    Bad,
}
