namespace QuareVel.DataExchange.Model
{
    /// <summary>
    /// How a reader treats a value it can't convert: drop it silently, log it, or throw.
    /// </summary>
    public enum ProblemHandling
    {
        Ignore,
        Log,
        Throw
    }
}
