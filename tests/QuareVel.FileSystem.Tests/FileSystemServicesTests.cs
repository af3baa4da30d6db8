/*
 * Runs the infrastructure file-system services against a new temporary folder for each test, which
 * Dispose deletes with its content. The tests cover saving and loading bytes, copying into a
 * folder, and how missing files are reported.
 */
using System.IO;
using QuareVel.Infrastructure.FileSystem.Contracts;
using QuareVel.Infrastructure.IoC.Contracts.Services;
using QuareVel.Infrastructure.IoC.Services;
using Xunit;

namespace QuareVel.FileSystem.Tests;

public sealed class FileSystemServicesTests : IDisposable
{
    /// <summary>
    /// The GUID in the name keeps test instances from sharing a folder.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "qv-fs-" + Guid.NewGuid().ToString("N"));
    private readonly ITypeResolverService _resolver;

    public FileSystemServicesTests()
    {
        var typeManagement = new AutofacTypeManagementService();
        DependencyRegistrationFileSystemServices.Register(typeManagement);
        _resolver = typeManagement.RegistrationComplete();
        Directory.CreateDirectory(_folder);
    }

    public void Dispose() => Directory.Delete(_folder, true);

    [Fact]
    public void SavedContentIsLoadedBackAndCopied()
    {
        var fileName = Path.Combine(_folder, "data.bin");
        var target = Path.Combine(_folder, "target");
        var operations = _resolver.Resolve<IProvideFileSystemOperationsService>();

        _resolver.Resolve<ISaveFileContentService>().Save(fileName, [1, 2, 3]);
        operations.CheckAndCreateFolder(target);
        // CopyFile takes a target folder and keeps the source file name there.
        operations.CopyFile(fileName, target);

        Assert.Equal(new byte[] { 1, 2, 3 }, _resolver.Resolve<ILoadFileContentService>().Load(Path.Combine(target, "data.bin")));
        // Unlike the Windows services, this copy does not overwrite an existing file.
        Assert.Throws<IOException>(() => operations.CopyFile(fileName, target));
    }

    [Fact]
    public void MissingFileIsReportedOnlyWhenAsked()
    {
        var missing = Path.Combine(_folder, "missing.txt");
        var operations = _resolver.Resolve<IProvideFileSystemOperationsService>();

        Assert.Throws<FileNotFoundException>(() => operations.DeleteFile(missing));
        // With false as the second argument, a missing file is ignored.
        operations.DeleteFile(missing, false);
        Assert.Throws<FileNotFoundException>(() => operations.CopyFile(missing, _folder));
        // The empty target is rejected before the missing source is noticed, since the error
        // concerns the argument.
        Assert.Throws<ArgumentNullException>(() => operations.CopyFile(missing, string.Empty));
        // Loading a missing file returns an empty array rather than throwing.
        Assert.Empty(_resolver.Resolve<ILoadFileContentService>().Load(missing));
    }
}
