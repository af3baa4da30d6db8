/*
 * Holds one object, returns it cast to a requested class type, and disposes it when it implements
 * IDisposable.
 */
using System;

namespace QuareVel.Compression.Zip.Contracts.Model;

public class ArchiveWrapper : IDisposable
{
    #region Fields

    private readonly object _content;

    private bool _isDisposed;

    #endregion Fields

    #region Constructors

    public ArchiveWrapper(object content) => _content = content;

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Yields null when the object is null or not a T.
    /// </summary>
    public T GetContent<T>() where T : class => _content as T;

    #region IDisposable Implementation

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool disposing)
    {
        // After one disposing call, later calls stop here, so the content is disposed once.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            if (_content is IDisposable disposableContent)
            {
                disposableContent.Dispose();
            }
        
            _isDisposed = true;
        }
    }
    #endregion
    
    #endregion Methods
}
