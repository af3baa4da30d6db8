namespace QuareVel.InstrumentManagement.Model
{
    /// <summary>
    /// Values are explicit from 0, so the first member is the default.
    /// </summary>
    public enum ManufacturerType
    {
        Jaltatec = 0,
        QuareVel = 1,
        Zalrorio = 2,
        Biologic = 3,
        Neurosoft = 4,
        Path = 5,
        Inventis = 6
    }
}
