namespace QuareVel
{
    /// <summary>
    /// Pairs a name with a value of any two types; both can be replaced after construction.
    /// </summary>
    public class NameValueObject<TName, TValue>
    {
        public TName Name { get; set; }
        public TValue Value { get; set; }

        public NameValueObject() {}
        public NameValueObject(TName name, TValue value) : this()
        {
            Name = name;
            Value = value;
        }

        public override string? ToString()
        {
            // Shows only the name, leaving Value out, and yields null when Name is null.
            return Name?.ToString();
        }
    }
}
