namespace QuareVel.UserInterface.Model.ParameterSets
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;


    /// <summary>
    /// Base class for a set of parameters.
    /// </summary>
    /// <typeparam name="T">The type of the values of the parameters stored.</typeparam>
    public abstract class ParameterSetBase<T> : IEnumerable<T>
    {
        /// <summary>
        /// The parameters.
        /// </summary>
        private readonly Dictionary<string, T> _parameters;

        /// <summary>
        /// An object used to synchronize sensible operations on the <see cref="_parameters"/>.
        /// </summary>
        private readonly object _parameterLocker;

        /// <summary>
        /// Gets the sensible parameters.
        /// </summary>
        /// <value>The sensible parameters.</value>
        protected Dictionary<string, T> Parameters => _parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterSetBase{T}"/> class.
        /// </summary>
        protected ParameterSetBase()
        {
            // The same lock object guards every write from both Add overloads, while reads take no
            // lock.
            _parameters = new Dictionary<string, T>();
            _parameterLocker = new object();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterSetBase{T}"/> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        protected ParameterSetBase(ParameterSetBase<T> parameters)
            : this()
        {
            // This is called after this(), so a null source leaves the empty dictionary created
            // there in place.
            if (parameters?._parameters != null)
            {
                // This builds a shallow copy, so the two sets share value objects but not their
                // dictionaries.
                _parameters = new Dictionary<string, T>(parameters._parameters);
            }
        }

        /// <summary>
        /// Adds the parameter with the given <paramref name="value"/> under the given <paramref name="name"/> to the parameter list.
        /// </summary>
        /// <param name="name">The name under which the parameter is added.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="name"/> is <c>null</c> or empty.</exception>
        public void Add([Localizable(false)] string name, T value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));

            // The indexer gives Add upsert behaviour under the lock: an existing name is
            // overwritten and does not throw.
            lock (_parameterLocker)
            {
                _parameters[name] = value;
            }
        }

        /// <summary>
        /// Adds the parameter with the given <paramref name="value"/> under the given <paramref name="name"/> to the parameter list.
        /// This function differs from the other <see cref="Add(System.String,T)"/> overload by the fact that the given
        /// <paramref name="value"/> is wrapped in a <see cref="System.Func{T}"/> type.
        /// </summary>
        /// <param name="name">The name under which the parameter is added.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="name"/> is <c>null</c> or empty.</exception>
        public void Add([Localizable(false)] string name, Func<T> value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));

            // The factory runs inside the lock, so a slow or throwing factory holds the lock until
            // it returns; an exception leaves the dictionary unchanged.
            lock (_parameterLocker)
            {
                // The factory is invoked at add time and only its result is stored, so later
                // calls do not re-evaluate it.
                _parameters[name] = value();
            }
        }

        /// <summary>
        /// Adds the parameters enumerated in the the given <paramref name="parameters"/> instance
        /// to the parameter list.
        /// </summary>
        /// <param name="parameters">The parameters to be added.</param>
        public void AddRange(ParameterSetBase<T> parameters)
        {
            // Dictionary keys are never null, so this filter removes nothing.
            foreach (var parameter in parameters._parameters.Where(p => p.Key != null))
            {
                // Unlike Add, this throws ArgumentException when a name already exists and takes
                // no lock; entries added before the duplicate stay in the set.
                _parameters.Add(parameter.Key, parameter.Value);
            }
        }

        /// <summary>
        /// Attempts to get a value of the given parameter.
        /// </summary>
        /// <param name="name">The name of the parameter to query.</param>
        /// <param name="value">Upon return, the parameter value, or <see langword="null"/>, if the parameter was not found.</param>
        /// <returns>
        ///     <see langword="true"/> if the given parameter exists; <see langword="false" /> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="name"/> is <see langword="null"/>.</exception>
        public bool TryGet([Localizable(false)] string name, out T value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));

            value = default(T);
            // The stored value may itself be null or default, so true means only that the name
            // exists.
            if (_parameters.TryGetValue(name, out var storedValue))
            {
                value = storedValue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection of name-value pairs.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public IEnumerator GetEnumerator() => _parameters.GetEnumerator();

        /// <summary>
        /// Returns an enumerator that iterates through the collection of values.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        IEnumerator<T> IEnumerable<T>.GetEnumerator() =>  _parameters.Values.GetEnumerator();
    }
}
