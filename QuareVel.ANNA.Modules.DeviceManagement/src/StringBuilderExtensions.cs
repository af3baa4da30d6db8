using System.Text;

namespace QuareVel.ANNA.Modules.DeviceManagement;

/// <summary>The builder steps that the item models' validation messages use.</summary>
internal static class StringBuilderExtensions
{
    /// <summary>Appends the text as a line unless it is null or empty, and returns the builder for chaining.</summary>
    public static StringBuilder AppendLineIfNotEmpty(this StringBuilder builder, string? text) =>
        string.IsNullOrEmpty(text) ? builder : builder.AppendLine(text);
}
