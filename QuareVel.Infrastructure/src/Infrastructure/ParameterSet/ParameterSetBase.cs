using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Infrastructure.ParameterSet
{
    /// <summary>A base class for parameter-set implementations</summary>
    /// <typeparam name="T">The specific value type of the parameter-set</typeparam>
    public abstract class ParameterSetBase<T> : IEnumerable
    {
        #region Fields

        /// <summary>
        /// Guards writes only; reads in TryGet, GetEnumerator and AddRange do not take this lock.
        /// </summary>
        private readonly object _parameterLocker;
        private readonly Dictionary<string, T> _parameters;

        #endregion

        #region Properties

        protected Dictionary<string, T> Parameters
        {
            get { return _parameters; }
        }

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="ParameterSetBase{T}" /> class</summary>
        public ParameterSetBase()
        {
            _parameters = new Dictionary<string, T>();
            _parameterLocker = new object();
        }

        /// <summary>Initializes a new instance of the <see cref="ParameterSetBase{T}" /> class</summary>
        /// <param name="parameters">Parameters to copy from</param>
        public ParameterSetBase(ParameterSetBase<T> parameters)
            : this()
        {
            // The copy is a shallow copy; reference values are shared with the source set. A null
            // source gives an empty set.
            if (parameters?._parameters != null)
            {
                _parameters = new Dictionary<string, T>(parameters._parameters);
            }
        }

        #endregion

        #region Methods

        /// <summary>Sets the value of a single parameter</summary>
        /// <param name="name">Name of the parameter to be set</param>
        /// <param name="value">The new value of the parameter</param>
        public void Add([NotNull] [Localizable(false)] string name, T value)
        {
            // An empty name also throws ArgumentNullException, not ArgumentException.
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));

            // The key check runs outside the lock, so concurrent Adds of the same new key can race
            // and one may throw on a duplicate key.
            if (_parameters.ContainsKey(name))
            {
                lock (_parameterLocker)
                {
                    _parameters[name] = value;
                }
            }
            else
            {
                lock (_parameterLocker)
                {
                    _parameters.Add(name, value);
                }
            }
        }

        /// <summary>
        /// Overwrites an existing entry just like the value overload; the factory is invoked at
        /// once and only its result is stored. A null factory throws NullReferenceException.
        /// </summary>
        public void Add([NotNull] [Localizable(false)] string name, Func<T> value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));

            if (_parameters.ContainsKey(name))
            {
                lock (_parameterLocker)
                {
                    _parameters[name] = value.Invoke();
                }
            }
            else
            {
                lock (_parameterLocker)
                {
                    _parameters.Add(name, value.Invoke());
                }
            }
        }

        /// <summary>Merges the specified parameters</summary>
        /// <param name="parameters">The parameters to be merged</param>
        public void AddRange(ParameterSetBase<T> parameters)
        {
            if (parameters?._parameters == null) return;

            foreach (var keyValuePair in parameters._parameters)
            {
                // Dictionary.Add throws ArgumentException when a name already exists, so merging
                // never overwrites, unlike Add, and no lock is taken.
                _parameters.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>Tries the get.</summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <returns>
        /// <c>true</c> if a parameter with the specified name could be found; otherwise, <c>false</c>.
        /// </returns>
        public bool TryGet([NotNull] [Localizable(false)] string name, out T value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));

            // value is default(T) whenever the name is not found.
            value = default(T);

            T result;
            if (_parameters.TryGetValue(name, out result))
            {
                value = result;
                return true;
            }

            return false;
        }

        #endregion

        #region IEnumerable protocol conforming

        /// <summary>Returns an enumerator that iterates through the collection.</summary>
        /// <returns>A <see cref="T:System.Collections.IEnumerator"></see> that can be used to iterate through the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumerates KeyValuePair<string, T> items boxed as object; changing the set during
            // enumeration makes the enumerator throw.
            return _parameters.GetEnumerator();
        }

        #endregion
    }
}
