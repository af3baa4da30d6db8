namespace QuareVel.Infrastructure.Reflection.Model {
    using System;


    /// <summary>
    /// Thrown by ReflectionHelper when a requested instance cannot be created.
    /// </summary>
    [Serializable]
    public class ReflectionHelperException : Exception {
        public ReflectionHelperException() {
        }

        public ReflectionHelperException(string message) : base(message) {
        }

        public ReflectionHelperException(string message, Exception innerException) : base(message, innerException) {
        }
    }
}
