
/*
 * Holds the EEPROM description text for the device in a static field that callers read by name.
 */
namespace QuareVel.Algo3I.Contracts.Model;

public static class FtdiEpromDescriptionAlgo3I
{
    #region EEPROM

    public static string Algo3I = "Zalrorio Algo3i";

    #endregion
}
