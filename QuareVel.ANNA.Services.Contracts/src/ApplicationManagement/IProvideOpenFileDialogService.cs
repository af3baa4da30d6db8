namespace QuareVel.ANNA.Services.Contracts.ApplicationManagement;

public interface IProvideOpenFileDialogService
{
    /// <param name="filterTypes">Pairs of file suffix and its description.</param>
    /// <returns>True when the user chose a file; its path is then in <see cref="FullPath"/>.</returns>
    bool ShowOpenFileDialog(IEnumerable<KeyValuePair<string, string>> filterTypes);

    string FullPath { get; }
}
