/*
 * Finds the solution file five folders above the test output and reads each project path from it.
 * It then loads each project's built assembly from the matching configuration and framework
 * folder. On every type with a static ResourceManager property, it gathers each static string
 * property whose value is null or empty. The test fails if any such property turns up or if too
 * few resource classes are found.
 */
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;

namespace QuareVel.UserInterface.Tests;

/// <summary>The resource classes of the solution's parts, read from their built assemblies (build the solution first).</summary>
public sealed class ResourceTextTests
{
    [Fact]
    public void EveryStringOfEveryResourceClassHasAText()
    {
        // The test runs from <repository>/tests/<project>/bin/<configuration>/net48.
        var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        // From net48 the five parents are configuration, bin, project, tests and the repository
        // root.
        var root = output.Parent!.Parent!.Parent!.Parent!.Parent!.FullName;
        // Captures each project path that starts with QuareVel. or PATH. and has a folder part,
        // without .csproj and with forward slashes, e.g. QuareVel.X\QuareVel.X.csproj gives
        // QuareVel.X/QuareVel.X.
        var projects = Regex.Matches(File.ReadAllText(Path.Combine(root, "QuareVel.ANNA.sln")), @"""((?:QuareVel|PATH)\.[^""\\]+\\[^""]+)\.csproj""")
            .Cast<Match>().Select(m => m.Groups[1].Value.Replace('\\', '/')).ToList();
        const BindingFlags Static = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        var classes = 0;
        var empty = new List<string>();
        foreach (var project in projects)
        {
            // For QuareVel.X/QuareVel.X in Debug this is
            // <root>/QuareVel.X/bin/Debug/net48/QuareVel.X, to which .dll or .exe is added.
            var stem = Path.Combine(root, Path.GetDirectoryName(project)!, "bin", output.Parent.Name, output.Name, Path.GetFileName(project));
            var file = new[] { stem + ".dll", stem + ".exe" }.FirstOrDefault(File.Exists);
            Assert.True(file != null, $"{project} is not built");
            Type?[] types;
            // On a partial load, Types holds null for each type that failed, hence Type?[] and the
            // null check in IsResourceClass.
            try { types = Assembly.LoadFrom(file).GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            foreach (var type in types.Where(IsResourceClass))
            {
                classes++;
                empty.AddRange(type!.GetProperties(Static).Where(p => p.PropertyType == typeof(string) && string.IsNullOrEmpty((string?)p.GetValue(null)))
                    .Select(p => $"{type.FullName}.{p.Name}"));
            }
        }

        // Without this lower bound, a solution pattern that matched no projects would leave both
        // counts at zero and pass.
        Assert.True(classes > 70, $"{classes} resource classes found");
        Assert.Empty(empty);

        // A WPF type's base class does not load under Mono; such a type is no resource class.
        static bool IsResourceClass(Type? type)
        {
            // A null entry from a partial load also counts as no resource class.
            try { return type?.GetProperty("ResourceManager", Static)?.PropertyType == typeof(ResourceManager); }
            catch (TypeLoadException) { return false; }
        }
    }
}
