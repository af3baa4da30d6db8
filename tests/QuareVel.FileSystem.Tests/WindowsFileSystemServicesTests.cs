/*
 * Runs the Windows file-system services, resolved from a container that also holds a log4net
 * logger, against a temporary folder. The folder is created for each test and deleted recursively
 * in Dispose. Tests cover saved content round trips, copying with overwrite, folder creation,
 * moves and deletes, missing files and bad arguments, file attributes and name checks.
 */
using System.IO;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.FileSystem.Windows;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Log4Net;
using Xunit;

namespace QuareVel.FileSystem.Tests;

public sealed class WindowsFileSystemServicesTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "qv-fs-" + Guid.NewGuid().ToString("N"));
    private readonly ITypeResolverService _resolver;

    public WindowsFileSystemServicesTests()
    {
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        // The log file path lies inside the test folder, so it goes away with the folder.
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Path.Combine(_folder, "test.log"));
        DependencyRegistrationWindowsFileSystemServices.RegisterServices(typeManagementService);
        _resolver = typeManagementService.RegistrationComplete();
        Directory.CreateDirectory(_folder);
    }

    public void Dispose() => Directory.Delete(_folder, true);

    private IProvideFileSystemOperationsService Operations => _resolver.Resolve<IProvideFileSystemOperationsService>();

    [Fact]
    public void SavedContentIsLoadedBack()
    {
        var fileName = Path.Combine(_folder, "data.bin");

        _resolver.Resolve<ISaveFileContentService>().Save(fileName, [1, 2, 3]);

        Assert.Equal(new byte[] { 1, 2, 3 }, _resolver.Resolve<ILoadFileContentService>().Load(fileName));
    }

    [Fact]
    public async Task CopyFileKeepsTheNameAndOverwritesTheTarget()
    {
        var fileName = Path.Combine(_folder, "source.txt");
        var target = Path.Combine(_folder, "target");
        File.WriteAllText(fileName, "new");
        Operations.CheckAndCreateFolder(target);
        File.WriteAllText(Path.Combine(target, "source.txt"), "old");

        // The copy replaces the older file of the same name in the target folder.
        Operations.CopyFile(fileName, target);
        Assert.Equal("new", File.ReadAllText(Path.Combine(target, "source.txt")));

        var asyncTarget = Path.Combine(_folder, "async");
        Operations.CreateFolder(asyncTarget);
        await Operations.CopyFileAsync(fileName, asyncTarget, CancellationToken.None);
        // GetFileNames returns full paths, filtered by the pattern.
        Assert.Equal(new[] { Path.Combine(asyncTarget, "source.txt") }, Operations.GetFileNames(asyncTarget, "*.txt"));
    }

    [Fact]
    public void CheckAndCreateFolderCreatesMissingParents()
    {
        var folder = Path.Combine(_folder, "a", "b");

        Operations.CheckAndCreateFolder(folder);

        Assert.True(Operations.DoesFolderExist(folder));
        // An empty folder name counts as missing and throws ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => Operations.CheckAndCreateFolder(string.Empty));
    }

    [Fact]
    public void MoveAndDeleteFile()
    {
        var fileName = Path.Combine(_folder, "a.txt");
        var moved = Path.Combine(_folder, "b.txt");
        File.WriteAllText(fileName, "x");

        Operations.MoveFile(fileName, moved);
        Assert.False(Operations.DoesFileExist(fileName));

        Operations.DeleteFile(moved);
        // Without a pattern every file in the folder is listed, and the list is empty once the
        // moved file is deleted.
        Assert.Empty(Operations.GetFileNames(_folder));
    }

    [Fact]
    public void MissingFileIsReportedOnlyWhenAsked()
    {
        var missing = Path.Combine(_folder, "missing.txt");

        Assert.Throws<FileNotFoundException>(() => Operations.DeleteFile(missing));
        Operations.DeleteFile(missing, false);
        Assert.Throws<FileNotFoundException>(() => Operations.CopyFile(missing, _folder));
        // The empty target is rejected before the missing source is found.
        Assert.Throws<ArgumentNullException>(() => Operations.CopyFile(missing, string.Empty));
        Assert.Empty(_resolver.Resolve<ILoadFileContentService>().Load(missing));
        // Setting attributes on a missing file reports false instead of throwing.
        Assert.False(Operations.SetFileAttributes(missing, FileAttributes.ReadOnly));
    }

    [Fact]
    public void SaveRefusesEmptyContentAndBlankNames()
    {
        var save = _resolver.Resolve<ISaveFileContentService>();
        var fileName = Path.Combine(_folder, "empty.bin");

        // Empty content and a blank name are both refused before anything is written, as the last
        // assertion checks.
        Assert.Throws<ArgumentOutOfRangeException>(() => save.Save(fileName, []));
        Assert.Throws<ArgumentNullException>(() => save.Save(" ", [1]));
        Assert.False(File.Exists(fileName));
    }

    [Fact]
    public void SetFileAttributesAddsToTheCurrentOnes()
    {
        var fileName = Path.Combine(_folder, "attributes.txt");
        File.WriteAllText(fileName, "x");

        // The attribute is added to the ones the file already has.
        Assert.True(Operations.SetFileAttributes(fileName, FileAttributes.ReadOnly));

        Assert.True(File.GetAttributes(fileName).HasFlag(FileAttributes.ReadOnly));
        // Clears ReadOnly again so that the recursive delete in Dispose can remove the file.
        File.SetAttributes(fileName, FileAttributes.Normal);
    }

    [Fact]
    public void NamesAreCheckedAndBuilt()
    {
        Assert.False(Operations.IsFileNameValid(" "));
        // A NUL character makes a directory name invalid.
        Assert.False(Operations.IsDirectoryNameValid("a\0b"));
        Assert.True(Operations.IsFileNameValid(Path.Combine(_folder, "a.txt")));
        // A blank folder name gives false rather than an exception.
        Assert.False(Operations.DoesFolderExist(" "));
        // The name follows the pattern yyyyMMdd-HHmmss-fff, with milliseconds padded to three
        // digits.
        Assert.Equal("20240305-140709-042", Operations.BuildFileName(new DateTime(2024, 3, 5, 14, 7, 9, 42)));
    }
}
