using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Screen;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Magic.Screen;

public static class MagicScreenTestInformationExtensions
{
    /// <summary>
    /// Gib die Frequenzliste des Screenings zurück.
    /// </summary>
    /// <param name="magicScreenTestInformation">Die Screening-Informationen.</param>
    /// <returns>Ein Array mit den Messfrequenzen.</returns>
    public static int[] GetFrequencyTestList(this MagicScreenTestInformation magicScreenTestInformation)
    {
        // The stored list is used only when it is non-empty and starts at 250; otherwise the fixed
        // eight-frequency default is returned, so callers always get an array.
        return magicScreenTestInformation?.AudiogramFrequencyList?.Length > 0 &&
               magicScreenTestInformation.AudiogramFrequencyList[0] == 250
            ? magicScreenTestInformation.AudiogramFrequencyList
            : [250, 500, 1000, 2000, 3000, 4000, 6000, 8000];
    }
    /// <summary>
    /// Gibt die Liste der <see cref="MagicScreenPoint"/>-Instanzen zurück, die während des Tests aufgenommen wurden.
    /// </summary>
    /// <param name="magicScreenTestInformation">Details des Testverfahrens.</param>
    /// <returns></returns>
    public static IEnumerable<MagicScreenPoint>? GetPointListWithoutNones(this MagicScreenTestInformation? magicScreenTestInformation)
    {
        // Null points are kept by this filter, since p?.Result is then null rather than None; the
        // export methods drop them separately.
        return magicScreenTestInformation.GetPointList()?.Where(p => p?.Result != MagicSingleTestResult.None);
    }

    /// <summary>
    /// Gibt ein Array mit Messergebnissen des Screenings zurück.
    /// </summary>
    /// <param name="magicScreenTestInformation">Die Screening-Informationen.</param>
    /// <returns>Ein Array mit den Messergebnissen <see cref="MagicSingleTestResult"/>.</returns>
    public static int[]? GetExportResultList(this MagicScreenTestInformation? magicScreenTestInformation)
    {
        // retrieve vaild points; discard points with the None-result
        var points = magicScreenTestInformation.GetPointListWithoutNones();
        return points?.Where(p => p is not null).Select(p => (int)p!.Result).ToArray();
    } 
        

    /// <summary>
    /// Gibt ein Array mit Frequenzen des Screenings zurück.
    /// </summary>
    /// <param name="magicScreenTestInformation">Die Screening-Informationen.</param>
    /// <returns>Ein Array der Frequenzen.</returns>
    public static int[]? GetExportFrequencyList(this MagicScreenTestInformation? magicScreenTestInformation)
    {
        // retrieve vaild points; discard points with the None-result
        var points = magicScreenTestInformation.GetPointListWithoutNones();
            
            
        return points?.Where(p => p is not null).Select(p => p.Frequency).ToArray();
    }

    /// <summary>
    /// Gibt ein Array der Hörschwellenpegel zurück.
    /// </summary>
    /// <param name="magicScreenTestInformation">Die Screening-Informationen.</param>
    /// <returns>Ein Array der Hörschwellenpegel.</returns>
    public static int[]? GetExportLevelList(this MagicScreenTestInformation? magicScreenTestInformation)
    {
        // retrieve vaild points; discard points with the None-result
        var points = magicScreenTestInformation.GetPointListWithoutNones();
        return points?.Where(p => p is not null).Select(p => p.Level).ToArray();
    }

    /// <summary>
    /// Gibt die Liste der <see cref="MagicScreenPoint"/>-Instanzen zurück, die während des Tests aufgenommen wurden.
    /// </summary>
    /// <param name="magicScreenTestInformation">Details des Testverfahrens.</param>
    /// <returns></returns>
    public static List<MagicScreenPoint> GetPointList(this MagicScreenTestInformation? magicScreenTestInformation)
    {

        if (magicScreenTestInformation is null)
            return [];

        // paedEEG levels could be configured with & programmed with these margins:
        int[] settingsForLevels = [20, 25, 30, 35, 40, 45, 60];

        List<MagicScreenPoint> pointList = [];
        var levelIndexes = new List<int>();
        var frequencyTestList = magicScreenTestInformation.GetFrequencyTestList();
            
        // Newer firmware with flash settings can test several levels; each level from the table is
        // kept once if at least one frequency has its bit set, e.g. bits 0 and 6 give levels 20
        // and 60.
        if (magicScreenTestInformation.FirmwareVersion > 4744 && magicScreenTestInformation.FlashSettings is not null)
        {
            for (var levelIndex = 0; levelIndex < 7; levelIndex++)
            {
                for (var i = 0; i < frequencyTestList.Length; i++)
                {
                    if (magicScreenTestInformation.IsLevelConfiguredForMeasurementAtFrequency(levelIndex, i))
                    {
                        levelIndexes.Add(settingsForLevels[levelIndex]);
                        break;
                    }
                }
            }
        }
        else
            levelIndexes.Add(magicScreenTestInformation.ScreeningLevel);
            

        var levels = levelIndexes.ToArray();

        foreach (var featuredLevel in levels)
        {
            // Maps the level value back to its bit position in the flash settings; for the single
            // ScreeningLevel path this may be -1, but that index is only used when more than one
            // level exists.
            var index = Array.IndexOf(settingsForLevels, featuredLevel);
            for (var i = 0; i < frequencyTestList.Length; i++)
            {
                MagicSingleTestResult result = MagicSingleTestResult.None;
                // Only cast failures are swallowed here; the point is then still added with the
                // None result.
                try
                {
                    // With several levels, a point is scored only where its level bit is set;
                    // otherwise, and with a single level, the threshold value is taken directly.
                    if (levels.Length > 1 && magicScreenTestInformation.FlashSettings is not null)
                    {
                        if (magicScreenTestInformation.IsLevelConfiguredForMeasurementAtFrequency(index, i))
                        {
                            // The history entry at this frequency is compared with the level:
                            // below it means Overdriven, equal means the stored threshold applies,
                            // above means NotMeasured. A null history makes CompareTo return 1, so
                            // the point becomes NotMeasured.
                            switch (featuredLevel.CompareTo(magicScreenTestInformation.AudioHistoryList?[i]))
                            {
                                case -1:
                                    result = MagicSingleTestResult.ValidResponse;
                                    break;
                                case 0:
                                    if (magicScreenTestInformation.AudiogramThresholds is not null &&
                                        magicScreenTestInformation.AudiogramThresholds.Any())
                                    {
                                        result = (MagicSingleTestResult)magicScreenTestInformation.AudiogramThresholds[i];
                                    }

                                    break;
                                case > 0:
                                    result = MagicSingleTestResult.InvalidResponse;
                                    break;
                                    
                            }
                        }
                    }
                    else
                    {
                        if (magicScreenTestInformation.AudiogramThresholds is not null &&
                            magicScreenTestInformation.AudiogramThresholds.Any())
                        {
                            result = (MagicSingleTestResult)magicScreenTestInformation.AudiogramThresholds[i];
                        }
                    }
                }
                catch (InvalidCastException)
                {
                }

                // Every frequency gets a point per level, including None results, so the list
                // length is levels times frequencies; callers filter None afterwards.
                pointList.Add(new MagicScreenPoint(frequencyTestList[i], featuredLevel, result));
            }
        }

        return pointList;
    }

    /// <summary>
    /// Gibt true zurück, wenn der angegebene Levelindex/Frquenzindex für einen Sweep-Test konfiguriert ist.
    /// </summary>
    /// <param name="magicScreenTestInformation">Details zu Magic Screen-Tests.</param>
    /// <param name="levelIndex">Eine Hörschwellenpegelindex.</param>
    /// <param name="frequencyIndex">Ein Index im Frequenzfeld.</param>
    /// <returns>True, wenn der angegebene Pegelindex/Frquenzindex für einen Sweep-Test konfiguriert ist.</returns>
    private static bool IsLevelConfiguredForMeasurementAtFrequency(this MagicScreenTestInformation? magicScreenTestInformation, int levelIndex, int frequencyIndex)
    {
        // Byte 8 + frequencyIndex holds one bit per level index (bit 0 for 20, bit 6 for 60). A
        // missing settings array or byte makes the AND null, which counts as configured because
        // null is not 0.
        return ((1 << levelIndex) & magicScreenTestInformation?.FlashSettings?[8 + frequencyIndex]) is not 0;
    }
        
}
