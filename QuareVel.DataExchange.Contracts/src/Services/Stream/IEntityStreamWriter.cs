using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Options;

namespace QuareVel.DataExchange.Contracts.Services.Stream;

/// <summary>
/// Writes entities, one record each, to a file or a stream.
/// </summary>
public interface IEntityStreamWriter<in T> : IDisposable
{
    StreamWriterOptions Options { get; }

    System.IO.Stream Stream { get; set; }

    DataExchangeFormatType OutputFormat { get; set; }

    string CurrentFileName { get; set; }

    void Open();

    void Close();

    void Write(T entity);
}

/// <summary>
/// Writes entities as lines of a CSV file.
/// </summary>
public interface ICsvStreamWriter<in T> : IDisposable
{
    CsvOptions Options { get; }

    System.IO.Stream Stream { get; set; }

    DataExchangeFormatType OutputFormat { get; set; }

    string CurrentFileName { get; set; }

    void Open();

    void Close();

    void WriteHeader();

    void Write(T entity);
}

/// <summary>
/// Provides a new binary writer for each export; the caller owns it.
/// </summary>
public interface IProvideBinaryEntityWriterService<in T>
{
    IEntityStreamWriter<T> ProvideWriter();
}

/// <summary>
/// Provides a new CSV writer for each export; the caller owns it.
/// </summary>
public interface IProvideCsvStreamWriterService<in T>
{
    ICsvStreamWriter<T> ProvideWriter();
}
