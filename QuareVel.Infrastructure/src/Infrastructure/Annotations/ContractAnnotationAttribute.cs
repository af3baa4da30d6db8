namespace QuareVel.Infrastructure.Annotations {
    using System;


    /// <summary>
    /// States how a method's output depends on its input, e.g. "_ => notnull".
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContractAnnotationAttribute : Attribute {
        public ContractAnnotationAttribute(string contract) {
            Contract = contract;
        }

        public string Contract { get; }
    }
}
