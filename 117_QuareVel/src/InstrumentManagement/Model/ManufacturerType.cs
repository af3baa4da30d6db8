namespace QuareVel.InstrumentManagement.Model
{
    /// <summary>
    /// Values are explicit from 0 to 3, so the first member is the default.
    /// </summary>
    public enum ManufacturerType
    {
        Jaltatec = 0,
        QuareVel = 1,
        Zalrorio = 2,
        Biologic = 3
    }
}
